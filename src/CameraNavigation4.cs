using UnityEngine;

/// <summary>
/// Moves a camera along a path held in an animation clip by setting the clip's time instead of
/// letting it play, while the player looks around. On desktop a left-drag turns the view with
/// clamped pitch; on Android a rotation joystick does. Each frame a forward amount comes from the
/// slider or the touch speed control, and the arrow keys choose forward or backward speed and drive
/// the slider. MoveAcrossAnimation then shifts the clip time by that amount.
/// </summary>
public class CameraNavigation4 : MonoBehaviour 
{
	public MPJoystick TouchJoystick;
	public MPJoystick TouchJoystickRotation;
	
	public AnimationClip clip;
	public float cameraSpeed;
	public float backwardSpeed;
	private float inputX;
	private float updateTime;
	private float animationTime;
	
	private bool dragging;
	private Vector3 CameraForward;
	
	public bool invertY;
	private float invertedY = 1.0f;
	private Vector3 mLastMousePos;
	public float RotationSpeed;

	private Vector3 mRotation = new Vector3(0, 0, 0);
	
	public float minPitch;
	public float maxPitch;
	
	private float speed = 1;

    public SpeedSlider slider;
    public bool useSlider;

    public SpeedTouchControl touchControl;

	void Start()
	{
		if (invertY)
		{
			invertedY *= -1;
		}
		
		// Backward speed is always half of forward speed and overwrites any inspector value.
		backwardSpeed = cameraSpeed * 0.5f;
		
		mRotation = transform.localEulerAngles;
		// Read back in 0..360; an upward pitch such as 355 becomes -5 for the pitch clamp.
		if (mRotation.x > 180) mRotation.x -= 360;
		
		animation[clip.name].time = 0;
		// Speed 0 freezes the clip, so only MoveAcrossAnimation changes its time.
		animation[clip.name].speed = 0;
		
		// For Unity 4
		animation.Play(clip.name);
		
		
		
	}
	
	void Update () 
	{
		CameraForward = transform.forward;
		
		if (Application.platform != RuntimePlatform.Android)
		{
			if (Input.GetMouseButtonDown(0))
			{
				bool prev = dragging;
				// This branch runs only off Android, so dragging always becomes true here.
				dragging = (Application.platform != RuntimePlatform.Android || Input.touchCount == 1);
				
				if (!prev && dragging)
				{
					mLastMousePos = Input.mousePosition; 
				}
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				dragging = false;
			}
			
			if (dragging)
			{
				float x_offset = (Input.mousePosition.x - mLastMousePos.x);
				float y_offset = (Input.mousePosition.y - mLastMousePos.y);
				
				mLastMousePos = Input.mousePosition;
				
				// An upward drag lowers pitch unless invertY is set, and pitch stays within
				// minPitch..maxPitch.
				mRotation.x -= y_offset * invertedY * RotationSpeed * Time.deltaTime;
				mRotation.x = Mathf.Clamp(mRotation.x, minPitch, maxPitch);
				
				mRotation.y += x_offset * RotationSpeed * Time.deltaTime;
				mRotation.z = 0;
				
				transform.localRotation = Quaternion.Euler(mRotation);
			}
		}
		else
		{
			
			if (TouchJoystickRotation != null)
			{
				float x_offset = TouchJoystickRotation.position.x;
				float y_offset = TouchJoystickRotation.position.y;
				
				mLastMousePos = Input.mousePosition;
				
				// Joystick rotation starts from the current angles each frame and has no pitch
				// clamp.
				mRotation.x = transform.eulerAngles.x + y_offset * invertedY * RotationSpeed * Time.deltaTime;
				mRotation.y = transform.eulerAngles.y + x_offset * RotationSpeed * Time.deltaTime;
				mRotation.z = 0.0f;
				
				transform.eulerAngles = mRotation;
			}
		}

        if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow))
        {
            slider.Release();
        }

        inputX = 0;
		
		// If using a joystic
		if (TouchJoystick != null) 
		{
			inputX = TouchJoystick.position.y * cameraSpeed * Time.deltaTime;
		}
		
		if (Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow))
		{
            slider.Accelerate(true);
                speed = cameraSpeed;
		}
		
		if (Input.GetKey(KeyCode.DownArrow) && !Input.GetKey(KeyCode.UpArrow))
		{
            slider.Accelerate(false);
                speed = backwardSpeed;
		}

        if (useSlider)
        {
            // Either branch replaces the joystick value above.
            inputX = speed * slider.Speed * Time.deltaTime;
        }
        else
        {
            // Without the slider, speed resets to the forward speed, so the arrow keys affect
            // movement only through the slider.
            speed = cameraSpeed;
            inputX = speed * touchControl.Speed * Time.deltaTime;
        }
		
		MoveAcrossAnimation(inputX);

	}
	
	// Used (called from update) in order to control camera speed
	public void MoveAcrossAnimation (float speed)
	{
		// When the camera faces positive z the step is negated; for example, 0.02 becomes -0.02
		// and moves the clip time back.
		if (transform.forward.z > 0)
			speed *= -1;
		
		animationTime = animation[clip.name].time;
		updateTime = animation[clip.name].time + speed;
		// Clamping keeps the time between 0 and the clip length, so the camera stops at either end
		// instead of wrapping.
		updateTime = Mathf.Clamp (updateTime, 0.0f, animation[clip.name].length);
		
		animation[clip.name].time = updateTime;
		
		animation.Play(clip.name);
	}
}
