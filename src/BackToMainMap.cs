/*
 * Loads scene index 1 when a left click, cast as a ray through the GUI camera, first hits this
 * object's collider.
 */
using UnityEngine;

public class BackToMainMap : MonoBehaviour {
	
	public Camera GUICamera;
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hitInfo;
			if (Physics.Raycast(GUICamera.ScreenPointToRay(Input.mousePosition), out hitInfo))
			{
				if (hitInfo.collider == collider)
				{
					Application.LoadLevel(1);
				}
			}
		}
	}	
}
