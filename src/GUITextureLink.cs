using UnityEngine;

/// <summary>
/// Opens TargetURL only when the press and the release both land inside the texture.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class GUITextureLink : MonoBehaviour 
{
	public string TargetURL; 	// the url to be opened by this clickable gui texture

 	Rect mTextureRect; 			// area on screen corresponding to this gui texture
	bool mInitiatedClick;

	// Use this for initialization
	void Start () 
	{
		// pixelInset is relative to the transform's viewport position, so the screen offset of
		// that position is added to get absolute pixels. This is computed once, so later resizes
		// or moves are not tracked.
		mTextureRect = gameObject.guiTexture.pixelInset;

		mTextureRect.x += Screen.width * transform.position.x; 
		mTextureRect.y += Screen.height * transform.position.y; 
	}
    
	// Update is called once per frame
	void Update () 
	{
		bool click = Input.GetMouseButtonDown(0);

		if (click && mTextureRect.Contains(Input.mousePosition))
		{
			mInitiatedClick = true;
		}

        bool releaseClick = Input.GetMouseButtonUp(0);

		if (releaseClick) 
		{
			if (mInitiatedClick && mTextureRect.Contains(Input.mousePosition))
			{
			   Application.OpenURL(TargetURL);
			}

			// Any release clears the pending click, so a press that ends outside the texture is
			// dropped.
			mInitiatedClick = false;
		}
	}

}
