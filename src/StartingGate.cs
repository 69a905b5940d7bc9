using UnityEngine;

//Use this script to provide a flag that the player has started a race.
[RequireComponent(typeof(Collider))]
public class StartingGate : MonoBehaviour 
{
	
	void Start () 
	{
		// Forced to a trigger so OnTriggerExit fires instead of a solid collision.
		collider.isTrigger = true;
	}
	
	/// <summary>
	/// The race starts on leaving the gate, not entering it.
	/// </summary>
	void OnTriggerExit(Collider other) 
	{
		if(other.tag == "Player")
		{
			Player player = other.GetComponent<Player>();
			
			if(player)
			{
				player.StartRace();
			}
		}
	}
}
