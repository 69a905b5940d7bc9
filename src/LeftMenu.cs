using UnityEngine;

public class LeftMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Calls Begin on every component of this object and its children.
	/// </summary>
	public void Activate(){
		BroadcastMessage("Begin");
	}
	
	
	
}
