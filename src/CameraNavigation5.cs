using UnityEngine;

/// <summary>
/// Moves a camera along an animation clip by changing its time with the arrow keys, and turns it
/// with the mouse axes while the left button is held. The clip is frozen at time 0 at start.
/// MoveAcrossAnimation adds a fixed step on each frame a key is held, clamped to the clip length.
/// </summary>
public class CameraNavigation5 : MonoBehaviour {

    public AnimationClip clip;
    public float cameraSpeed = 0.1f;
    private float updateTime;
    public float animationTime;

    private bool dragging;

    public bool invertY;
    private float invertedY = 1.0f;
    public float RotationSpeed;

    private float pitchAngle;
    private float yawAngle;
    public bool limitPitch;
    public float minPitch;
    public float maxPitch;

	// Use this for initialization
	void Start ()
    {
        if (invertY)
        {
            invertedY *= -1;
        }
        animation[clip.name].time = 0;
        animation[clip.name].speed = 0;

        // For Unity 4
        animation.Play(clip.name);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            dragging = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            dragging = false;
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Holding both keys applies both steps, and they cancel out.
            MoveAcrossAnimation(cameraSpeed);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            MoveAcrossAnimation(-cameraSpeed);
        }


        if (dragging)
        {

            pitchAngle = transform.eulerAngles.x;
            // Read back in 0..360; an upward pitch such as 355 becomes -5 for the pitch clamp.
            if (pitchAngle > 180) pitchAngle -= 360;
            yawAngle = transform.eulerAngles.y;

            // Moving the mouse up increases pitchAngle unless invertY is set; yaw has no limit.
            pitchAngle += Input.GetAxis("Mouse Y") * RotationSpeed * invertedY;
            yawAngle += Input.GetAxis("Mouse X") * RotationSpeed;

            if (limitPitch)
            { 
                pitchAngle = Mathf.Clamp(pitchAngle, minPitch, maxPitch);
            }

            // Roll is forced to zero on each drag frame.
            transform.rotation = Quaternion.Euler(pitchAngle, yawAngle, 0);
        }

    }

    public void MoveAcrossAnimation(float speed)
    {

        // Facing positive z negates the step, so the keys reverse their direction along the clip.
        if (transform.forward.z > 0)
            speed *= -1;

        animationTime = animation[clip.name].time;
        updateTime = animationTime + speed;

        updateTime = Mathf.Clamp(updateTime, 0.0f, animation[clip.name].length);

        animation[clip.name].time = updateTime;

        animation.Play(clip.name);
    }
}
