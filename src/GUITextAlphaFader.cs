using UnityEngine;

// Script lerps the alpha of a gui texts color parameter between an initial and
// and end value. 

[RequireComponent(typeof(GUIText))]
public class GUITextAlphaFader : MonoBehaviour
{
    // lerp from initial color to end color. Only affects alpha
    [Range(0.0f, 1.0f)] public float StartAlpha;
    [Range(0.0f, 1.0f)] public float EndAlpha = 1;

    public float FadeDelay;
    public float FadeTime = 5.0f;

    public bool SetAlphaOnStart = false;
    
    GUIText mGUIText;
    float mCurrentTime = 0.0f;

    Color mColor;
    
    void Start()
    {
        mGUIText = gameObject.guiText;

        mColor = mGUIText.color;
        mColor.a = StartAlpha;

        if (SetAlphaOnStart) 
        {
            mGUIText.color = mColor;
        }
    }

    void Update()
    {
        mCurrentTime += Time.deltaTime;

        // Fades over FadeTime seconds after FadeDelay. With a delay of 1 and a time of 5, alpha is
        // halfway at 3.5 seconds.
        float dt = (mCurrentTime - FadeDelay) / FadeTime;

        // The component removes itself once the fade is done, so it never sets the exact EndAlpha
        // on that last frame. FadeTime must be non-zero.
        if (dt > 1)
        {
            Destroy(this);
        }
        else if (dt > 0.0f)
        {
            dt = Mathf.Clamp01(dt);
            mColor.a = Mathf.Lerp(StartAlpha, EndAlpha, dt);
            mGUIText.color = mColor;
        }
    }
}
