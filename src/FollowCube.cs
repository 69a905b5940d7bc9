using UnityEngine;

public class FollowCube : MonoBehaviour {

    public Transform target;
    public float height = 1.8f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Copies the target's rotation and sits height units above it, 1.8 by default.
        Vector3 position = target.position;
        position.y += height;
        transform.rotation = target.rotation;
        transform.position = position;
	}
}
