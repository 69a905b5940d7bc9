using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class GUITextureScaler : MonoBehaviour
{
    // these values will be scaled proportional to current screen resolution
    public int ReferenceWidth = 1920;
    public int ReferenceHeight = 1080;

	// Position of the texture. Scaled with the resolution unless 
	// DontRecalculateXY is set, in which case they are used as given
	public float X;
	public float Y;
    
    // The texture is always drawn at its real width and height, scaled to the
    // current resolution. This flag keeps X and Y from being scaled as well
    public bool DontRecalculateXY; 
    
    // Centers the texture on screen. Only applies when DontRecalculateXY is set
    public bool CenterScreen; 
    
    // optional component allows for Screen size change notifications 
    public ScreenSizeObserver ScreenSizeChangeObserver;
    
    // Cached real pixel width and height, based on the real resolution and scaled to 
    // current resolution via the mScale value
    protected int mRealWidth;
    protected int mRealHeight;
    
    // Cached original x and y values. copy of x and y as given in the Inspector
    protected float mOriginalX; 
    protected float mOriginalY; 
    
    // Ratio between current screen size and reference size
    protected float mScale;
    
    // Handle on the GUITexture 
    protected GUITexture mGUITex;
    
    void Start()
    {
        mOriginalX = X;
        mOriginalY = Y;

        mGUITex = GetComponent<GUITexture>();

        // if we have a texture, then modify pixelInset to ensure texture draws at appropriate scale
        if (mGUITex.texture != null) 
        {
            mRealWidth = mGUITex.texture.width; 
            mRealHeight = mGUITex.texture.height; 

            if (ScreenSizeChangeObserver != null)
            {
                ScreenSizeChangeObserver.OnScreenSizeChanged += AdjustGUITexture;
            }

            AdjustGUITexture(Screen.width, Screen.height); 
        }
        else 
        {
            Debug.LogError("GUITextureScaler: Missing texture"); 
        }
    }

    void Update() 
    {
    }

    // The observer may outlive this texture, so the handler goes with it.
    void OnDestroy()
    {
        if (ScreenSizeChangeObserver != null)
        {
            ScreenSizeChangeObserver.OnScreenSizeChanged -= AdjustGUITexture;
        }
    }

    void AdjustGUITexture(int w, int h)
    {
        float ratioX = (float)w / (float)ReferenceWidth;
        float ratioY = (float)h / (float)ReferenceHeight;

		// debatable wether mininimum or maximum should be used here ... for now using the minimum 
        mScale = Mathf.Min(ratioX, ratioY);

        if (DontRecalculateXY) 
        {
            float newWidth = mRealWidth * mScale;
            float newHeight = mRealHeight * mScale; 
            
			float newX = X;
            float newY = Y;

            if (CenterScreen) 
            {
                // Centres the texture using the live screen size rather than the w and h passed
                // in.
                newX = (Screen.width - newWidth) * 0.5f;
                newY = (Screen.height - newHeight) * 0.5f;
            }

            mGUITex.pixelInset = new Rect(newX, newY, newWidth, newHeight);

        }
        else 
        {
			// set the x, y and width and height scaled proportionally to screen resolution
			// x and y must be set via the mOriginalX and mOriginalY or else they 
			// consecutively scale the texture
            mGUITex.pixelInset = new Rect(mOriginalX * mScale, mOriginalY * mScale, mRealWidth * mScale, mRealHeight * mScale);
        }
    }
}
