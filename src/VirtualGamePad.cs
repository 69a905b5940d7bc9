using UnityEngine;

/// <summary>
/// Two on-screen joysticks: the first one's y scrubs the paused clip, and the second one's x and y
/// turn the view.
/// </summary>
public class VirtualGamePad : MonoBehaviour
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
    public MPJoystick TouchJoystick;

    /// <summary>
    /// The touch joystick used to rotate the camera
    /// </summary>
    public MPJoystick TouchJoystickRotation;


    /// <summary>
    /// Max speed used to move the camera through the animation
    /// </summary>
    public float MaxMovingSpeed = 10.0f;

    /// <summary>
    /// Max speed used rotate the camera through the rotation axis used for looking around
    /// </summary>
    public float MaxRotationSpeed = 20.0f;

    /// <summary>
    /// The rotation speed up is added to the max rotation depending of the MoveJoystick y position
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

    void Start()
    {
        // Any missing reference disables this object, so Update never runs against nulls.
        bool initError = CameraAnimation == null || CameraAnimationClip == null || TouchJoystick == null || TouchJoystickRotation == null;
        if (initError)
        {
            Debug.LogError("Camera Animation, Animation Clip or Touch Joysticks not assigned");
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

        //Find the speed of the camera between the animation
        double speed = TouchJoystick.position.y * MaxMovingSpeed * Time.deltaTime;

        //Animate the camera moving it through the animation
        MoveAcrossAnimation(speed);

        //Calculate the rotation speed
        float rotationSpeed = MaxRotationSpeed + (1 - Mathf.Abs(TouchJoystick.position.y)) * RotationSpeedUp;

        //Get the new roation for the camera
        float rotY = TouchJoystickRotation.position.x * rotationSpeed * Time.deltaTime;
        // Turning is faster while the move stick is near center. E.g. move y 0 gives 20 + 1 * 30 =
        // 50, full deflection gives 20. Stick up turns the view up, because positive x Euler
        // pitches down.
        float rotX = -TouchJoystickRotation.position.y * rotationSpeed * Time.deltaTime;

        mEulerRotation.x += rotX;
        // Pitch stays within ±PitchLimit; yaw is unbounded.
        mEulerRotation.x = Mathf.Clamp(mEulerRotation.x, -PitchLimit, PitchLimit);
        mEulerRotation.y += rotY;

        // Rotation is rebuilt every frame from the stored angles, even with both sticks idle.
        Camera.main.transform.localRotation = Quaternion.Euler(mEulerRotation);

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
            // When the camera faces +z, the same stick input moves the clip time backward.
            speed *= -1;
        }

        float timeFinal = (float)(CameraAnimation[CameraAnimationClip.name].time + speed);

        // Clamped to [0, length], so the camera stops at either end instead of wrapping.
        timeFinal = Mathf.Clamp(timeFinal, 0, CameraAnimation[CameraAnimationClip.name].length);

        CameraAnimation[CameraAnimationClip.name].time = timeFinal;

        CameraAnimation.Play(CameraAnimationClip.name);
    }



}
