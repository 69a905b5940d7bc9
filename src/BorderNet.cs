using UnityEngine;

[RequireComponent(typeof(Collider))]

public class BorderNet : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This is made a trigger at runtime, so other bodies pass through instead of colliding.
		GetComponent<Collider>().isTrigger = true; 
	}
	
	void OnTriggerStay (Collider other) {
		if(other.tag == "Player")
		{
			//Solo para el PM
			CharacterMotor playerMotor = other.GetComponent<CharacterMotor>();
			if(playerMotor) 
			playerMotor.movement.velocity *= 0.1f;
		}
	}
}
