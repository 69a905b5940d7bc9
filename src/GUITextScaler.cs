using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class GUITextScaler : MonoBehaviour 
{
    // these values will be scaled proportional to current screen resolution
    public int       ReferenceWidth = 1920;
    public int       ReferenceHeight = 1080;

    // Position of text in this reference resolution
    public int       X;
    public int       Y;
    
    // Font size adjusts proportionally as well.
    public float     FontSize = 24.0f;

    // this optional component can notify us of changes in screen size 
    public ScreenSizeObserver ScreenSizeChangeObserver;

    // Cached original values that adjust according to resolution
    protected int       mOriginalX;
    protected int       mOriginalY;
    protected float     mOriginalSize;

    protected GUIText  mGUIText;

    /// <summary>
    /// Originals are cached before any scaling so that repeated resizes always scale from the
    /// Inspector values.
    /// </summary>
    void Start()
    {
        mOriginalX = X;
        mOriginalY = Y;
        mOriginalSize = FontSize;

        mGUIText = GetComponent<GUIText>();
        
        if (ScreenSizeChangeObserver != null)
        {
            ScreenSizeChangeObserver.OnScreenSizeChanged += AdjustGUIText;
        }

        AdjustGUIText(Screen.width, Screen.height);
    }

    // The observer may outlive this text, so the handler goes with it.
    void OnDestroy()
    {
        if (ScreenSizeChangeObserver != null)
        {
            ScreenSizeChangeObserver.OnScreenSizeChanged -= AdjustGUIText;
        }
    }
 
    void AdjustGUIText(int w, int h)
    {
        float ratioX = (float)w / (float)ReferenceWidth;
        float ratioY = (float)h / (float)ReferenceHeight;

        // Scaling follows the height only; at 1280x720 a 24pt font at (100, 50) becomes 16pt at
        // (66.7, 33.3).
        float ratio = ratioY;

        // The cast truncates, so small ratios round the font size down, e.g. 24 * 0.6 = 14.4 gives
        // 14.
        mGUIText.fontSize = (int)(mOriginalSize * ratio);

        mGUIText.pixelOffset = new Vector2(mOriginalX * ratio,
                                            mOriginalY * ratio);
    }
}
