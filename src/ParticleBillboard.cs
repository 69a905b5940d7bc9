using UnityEngine;

/// <summary>
/// This class has no behaviour, so attaching it changes nothing.
/// </summary>
public class ParticleBillboard : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
