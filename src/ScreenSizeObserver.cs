/*
 * Checks the screen size each frame and raises OnScreenSizeChanged with the new width and height
 * whenever either one differs.
 */
using UnityEngine;

public class ScreenSizeObserver : MonoBehaviour
{
    /// <summary>
    /// Both values start at 0, so the first Update fires the event once at the current size.
    /// </summary>
    protected int mLastScreenWidth;
    protected int mLastScreenHeight;

    public delegate void ScreenSizeChangedHandler(int newWidth, int newHeight);

    public event ScreenSizeChangedHandler OnScreenSizeChanged;

    void Update()
    {
        if (Screen.width != mLastScreenWidth || Screen.height != mLastScreenHeight)
        {
            mLastScreenWidth = Screen.width;
            mLastScreenHeight = Screen.height;

            if (OnScreenSizeChanged != null)
            {
                OnScreenSizeChanged(mLastScreenWidth, mLastScreenHeight);
            }
        }
    }
}
