using UnityEngine;
using System.Collections;

/// <summary>
/// Turns this object to face away from the main camera.
/// </summary>
public class Billboard2 : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine("myBillboard");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator myBillboard() {
		while (true) {
			Vector3 toCamera = Camera.main.transform.position - transform.position;
			toCamera = toCamera.normalized;
			toCamera *= -1;
			// Zeroing Y keeps the object upright; it re-aims only once per second.
			toCamera.y = 0;
			
			transform.forward = toCamera;
			yield return new WaitForSeconds(1f);
		}
	}
}
