/*
 * Moves this object and all six zone objects onto one layer, or sends them back, with the zones
 * going to DefaultLayer.
 */
using UnityEngine;

public class LayerControl : MonoBehaviour {
	public GameObject zona1;
	public GameObject zona2;
	public GameObject zona3;
	public GameObject zona4;
	public GameObject zona5;
	public GameObject zona6;
	
	public int DefaultLayer;
	
	// Use this for initialization
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetLayer(int layer){
		gameObject.layer = layer;
		zona1.layer = layer;
		zona2.layer = layer;
		zona3.layer = layer;
		zona4.layer = layer;
		zona5.layer = layer;
		zona6.layer = layer;
	}
	
	public void ResetLayer(){
		// This object returns to layer 0, not DefaultLayer, so it can end up on a different layer
		// from its zones.
		gameObject.layer = 0;
		zona1.layer = DefaultLayer;
		zona2.layer = DefaultLayer;
		zona3.layer = DefaultLayer;
		zona4.layer = DefaultLayer;
		zona5.layer = DefaultLayer;
		zona6.layer = DefaultLayer;

	}
}
