/*
 * Runs a clickable GUITexture button. It shows the down texture on a press inside its pixel
 * rectangle and raises OnClick on a release inside it.
 */
using UnityEngine;

[RequireComponent(typeof (GUITexture))]
public class Button : MonoBehaviour 
{
	public delegate void ClickHandler();
	
	public event ClickHandler OnClick;
	
	public Texture2D UpTexture;
	public Texture2D DownTexture;

	protected GUITexture mGUITexture;

	// Use this for initialization
	void Start () 
	{
		mGUITexture = guiTexture;
		mGUITexture.texture = UpTexture;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A release restores the up texture wherever it happens, and OnClick needs only the
		// release to be inside, not the press.
		if (Input.GetMouseButtonUp(0)) {
			
			mGUITexture.texture = UpTexture;
			if (mGUITexture.pixelInset.Contains(Input.mousePosition) && OnClick != null)
			{
				OnClick();	
			}
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			if (mGUITexture.pixelInset.Contains(Input.mousePosition))
			{
				mGUITexture.texture = DownTexture;
			}
		}	
	}
}
