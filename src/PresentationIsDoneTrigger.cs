/*
 * Checks once per frame until this object's GUITextAlphaFader is gone, then sets
 * Presentation.IsDone, which lets its loaded scene activate, and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class PresentationIsDoneTrigger : MonoBehaviour {
	
	public PresentationManager Presentation;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(CheckForEnd());
	}
	
	IEnumerator CheckForEnd(){
		while(GetComponent<GUITextAlphaFader>() != null){
			yield return null;
		}
			
		Presentation.IsDone = true;
			Destroy(this.gameObject);
	}
	
}
