using UnityEngine;

/// <summary>
/// Moves the camera along a paused animation clip. The slider's Speed scrubs the clip time, and a
/// finger other than the slider's drags to look around.
/// </summary>
public class AnimatedSliderAndTouch : MonoBehaviour
{
    /// <summary>
    /// The animation clip for the camera animation
    /// </summary>
    public AnimationClip CameraAnimationClip;

    /// <summary>
    /// The camera animation
    /// </summary>
    public Animation CameraAnimation;

    /// <summary>
    /// The touch joystick used to move the camera
    /// </summary>
    public SpeedTouchControl MoveSlider;

    /// <summary>
    /// Max speed used to move the camera through the animation
    /// </summary>
    public float MaxMovingSpeed = 10.0f;

    /// <summary>
    /// Max speed used rotate the camera through the rotation axis used for looking around
    /// </summary>
    public float MaxRotationSpeed = 20.0f;

    /// <summary>
    /// The rotation speed up is added to the max rotation depending of the MoveSlider y position
    /// </summary>
    public float RotationSpeedUp = 30.0f;

    /// <summary>
    /// Limit of rotation through vertical axis
    /// </summary>
    public float PitchLimit = 60.0f;


    /// <summary>
    /// The euler rotation used to look around
    /// </summary>
    private Vector3 mEulerRotation;

    /// <summary>
    /// Id of the last touch that rotated the camera
    /// </summary>
    private int mLastFingerId = -1;

    void Start()
    {
        // Any missing reference disables this object, so Update never runs against nulls.
        bool initError = CameraAnimation == null || CameraAnimationClip == null || MoveSlider == null;
        if (initError)
        {
            Debug.LogError("Camera Animation, Animation Clip or Touch Joystick not assigned");
            gameObject.SetActive(false);
        }
        else
        {

            //Initialze the animation play it and pause it
            CameraAnimation[CameraAnimationClip.name].time = 0;
            // Speed 0 freezes the clip; its time is then moved by hand in MoveAcrossAnimation.
            CameraAnimation[CameraAnimationClip.name].speed = 0;
            CameraAnimation.Play(CameraAnimationClip.name);

            //Get the default camera rotation
            mEulerRotation = Camera.main.transform.localEulerAngles;
            // Read back in 0..360; an upward pitch such as 355 becomes -5 for the pitch clamp.
            if (mEulerRotation.x > 180) mEulerRotation.x -= 360;
        }

    }

    void Update()
    {
        if (Input.touchCount > 0)
        {

            Touch touchCamera = Input.GetTouch(0);
            // While the slider holds a finger, the first other finger becomes the look finger.
            // With the slider finger alone on screen, nothing rotates.
            if (MoveSlider.IndexTouch != -1)
            {
                if (Input.touchCount > 1)
                {
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        touchCamera = Input.GetTouch(i);
                        //If this touch is not the joystick touch id then is the camera touch id
                        if (touchCamera.fingerId != MoveSlider.IndexTouch)
                        {

                            if (touchCamera.phase == TouchPhase.Canceled || touchCamera.phase == TouchPhase.Ended)
                            {
                                mLastFingerId = -1;

                            }
                            else
                            {
                                mLastFingerId = touchCamera.fingerId;

                                //Latch the movehandle to this finger
                                MoveSlider.LatchedFinger(mLastFingerId);
                            }


                            // Only the first touch that is not the slider's is considered.
                            break;
                        }
                    }
                }
                else
                {
                    mLastFingerId = -1;
                }
            }
            else
            {
                //Into this zone when only exist one touch in the screen

                if (touchCamera.phase == TouchPhase.Canceled || touchCamera.phase == TouchPhase.Ended)
                {
                    // With the slider free, touch 0 is the look finger, and rotation stops once it
                    // ends.
                    mLastFingerId = -1;

                }
                else
                {
                    mLastFingerId = touchCamera.fingerId;

                    //Latch the movehandle to this finger
                    MoveSlider.LatchedFinger(mLastFingerId);
                }

            }


            //Rotate the camera if the touch was set
            if (mLastFingerId != -1)
            {

                float rotY = 0;
                float rotX = 0;

                // Only moving touches add rotation. A still finger reapplies the stored angles
                // unchanged.
                if (touchCamera.phase == TouchPhase.Moved)
                {
                    //Calculate the rotation
                    rotY = touchCamera.deltaPosition.x * MaxRotationSpeed * Time.deltaTime;
                    // Dragging up turns the view up, because a positive x Euler angle pitches
                    // down. E.g. delta.y 5 px at speed 20 over 0.02 s gives -2 degrees.
                    rotX = -touchCamera.deltaPosition.y * MaxRotationSpeed * Time.deltaTime;

                }

                mEulerRotation.x += rotX;
                // Pitch stays within ±PitchLimit; yaw is unbounded.
                mEulerRotation.x = Mathf.Clamp(mEulerRotation.x, -PitchLimit, PitchLimit);
                mEulerRotation.y += rotY;



                // Rotation is rebuilt from the stored angles instead of being read back from the
                // transform.
                Camera.main.transform.localRotation = Quaternion.Euler(mEulerRotation);

            }

            


        }

        //Find the speed of the camera between the animation
        double speed = MoveSlider.Speed * MaxMovingSpeed * Time.deltaTime;

        //Animate the camera moving it through the animation
        MoveAcrossAnimation(speed);

    }

    /// <summary>
    /// Moves the the camera accross the practical calculating the speed
    /// </summary>
    /// <param name="speed">Speed.</param>
    public void MoveAcrossAnimation(double speed)
    {


        //Correction if camera is looking to Z positive
        if (Camera.main.transform.forward.z > 0)
        {
            // When the camera faces +z, the same input moves the clip time backward.
            speed *= -1;
        }

        float timeFinal = (float)(CameraAnimation[CameraAnimationClip.name].time + speed);

        // Clamped to [0, length], so the camera stops at either end instead of wrapping. E.g. time
        // 9.9, step 0.3 and length 10 give 10.
        timeFinal = Mathf.Clamp(timeFinal, 0, CameraAnimation[CameraAnimationClip.name].length);

        CameraAnimation[CameraAnimationClip.name].time = timeFinal;

        // Speed stays 0, so the pose comes only from the time set here.
        CameraAnimation.Play(CameraAnimationClip.name);
    }



}
