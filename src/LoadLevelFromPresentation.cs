/*
 * Only stores a level name, a camera and a presentation manager; no logic.
 */
using UnityEngine;

public class LoadLevelFromPresentation : MonoBehaviour {

	public string LevelName;
	
	public GameObject PresentationCamera;
	
	public PresentationManager Presentation;
	
}
