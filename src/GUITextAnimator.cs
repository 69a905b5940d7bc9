using UnityEngine;

// Lerps a gui texts position from a start position to an end position over
// a given amount of time. 
// Attach this script to a gui text

[RequireComponent(typeof(GUIText))]
public class GUITextAnimator : MonoBehaviour
{
    public Vector3 StartPos;
    public Vector3 EndPos;
    public float Delay;

    public float Duration;
    public bool GoToStart;
    public bool FixToTarget = true;

    float mCurrentTime;
    Transform mTransform;

    void Start()
    {
        mTransform = transform;

        if (GoToStart)
        {
            mTransform.position = StartPos;
        }
    }

    void Update()
    {
        mCurrentTime += Time.deltaTime;

        // With a Duration of 0, dt is infinite after the delay, so it snaps to the end at once.
        float dt = (mCurrentTime - Delay) / Duration;

        if (dt > 1)
        {
            // Without FixToTarget the last frame may stop short of EndPos, because the final lerp
            // step happens before dt passes 1.
            if (FixToTarget)
            {
                mTransform.position = EndPos;
            }

            Destroy(this); 
        }
        else if (dt > 0.0f)
        {
            dt = Mathf.Clamp01(dt);
            mTransform.position = Vector3.Lerp(StartPos, EndPos, dt); 
        }
    }
}
