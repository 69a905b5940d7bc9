using UnityEngine;

/// <summary>
/// Plays CabinasUp from the configured time offset and precomputes a horizontal direction for each
/// segment between consecutive positions.
/// </summary>
public class AnimationEventReceiver : MonoBehaviour {
	public float time;
	public Transform[] posiciones;
	private Vector3[] forwards;
	// Use this for initialization
	void Start () {
		animation.clip = animation.GetClip("CabinasUp");
			animation["CabinasUp"].speed = 1;
		animation["CabinasUp"].time = time;
		animation.Play("CabinasUp");
		if (posiciones != null && posiciones.Length > 0) {
			// One entry per segment; an empty array has no segments.
			forwards = new Vector3[posiciones.Length-1];
			CalculaForward();
		}
	}

	
	// Update is called once per frame
	void Update () {
	}

	
	public void OnAnimationEvent(float e) {
		Debug.Log("Animation event received. \nPosition = " + transform.position);
	}
	    
	private void CalculaForward()
	{
		Vector3 forward = new Vector3();
		for (int i=0; i<posiciones.Length-1; i++)
		{
			forward = posiciones[i+1].position - posiciones[i].position;
			// Y is dropped so each direction lies in the horizontal plane.
			forwards[i] = new Vector3(forward.x, 0, forward.z);
		}
		
	}
}
