using UnityEngine;

/*
 * Will interpolate all colors of the characters of the text from an initial
 * color to an end color, over a period of time, with an optional start delay.
 * 
 * Script expects you to define an array of CharPairs in the editor.
 */

[RequireComponent(typeof(GUIText))]
public class GUITextFader : MonoBehaviour
{
    public CharPair[] Characters;

    public float FadeDelay;
    public float FadeTime = 5.0f;

    GUIText mGUIText;
    float mCurrentTime = 0.0f; 

    string mCurrentText = string.Empty;
    
    void Start()
    {
        mGUIText = gameObject.guiText;

        // The start colours are applied immediately so the text does not show unstyled during
        // FadeDelay.
        BuildText(0.0f);

        mGUIText.text = mCurrentText ;
    }

    void Update()
    {
        mCurrentTime += Time.deltaTime;

        float dt = (mCurrentTime - FadeDelay) / FadeTime; 

        if (dt > 1)
        {
            Destroy(this);
        }
        else if (dt > 0.0f)
        {
            BuildText(Mathf.Clamp01(dt));
            mGUIText.text = mCurrentText;
        }
    }

    void BuildText(float t) 
    {
        mCurrentText = string.Empty;

        foreach (CharPair pair in Characters)
        {
            // The colour of each character is interpolated separately, so different characters can
            // fade in different ways.
            Color32 c = Color32.Lerp(pair.initColor, pair.endColor, t);

            // Builds rich-text tags with an RRGGBBAA hex colour, e.g. <color=#FF000080>. The text
            // is rebuilt every frame during the fade.
            mCurrentText += "<color=#"
                          + c.r.ToString("X2")
                          + c.g.ToString("X2")
                          + c.b.ToString("X2")
                          + c.a.ToString("X2")
                          + ">"
                          + pair.character
                          + "</color>"; 
        }
    }

    [System.Serializable]
    public class CharPair
    {
        public string character;
        public Color32 initColor;
        public Color32 endColor; 
    }
}
