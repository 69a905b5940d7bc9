using UnityEngine;

/// <summary>
/// Reorder renderqueue for some objects.
/// </summary>
public class ReorderQueue : MonoBehaviour {
	
	public int Order = 3000;

	// Use this for initialization
	void Start () {
		// Reading .material gives this renderer its own copy, so only this object's queue changes.
		this.GetComponent<Renderer>().material.renderQueue = Order;
	}
}
