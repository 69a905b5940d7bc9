using UnityEngine;

/// <summary>
/// Controls a camera that pitches with vertical drag, zooms by field of view and flies between six
/// preset zone transforms. Update enters pitchRoll mode on a press, then pitches and zooms each
/// frame, while touch controllers call HandleZoom and HandleDrag directly. TranslateTo starts
/// iTween moves whose completion calls EndTranslation, which clears translating and raises
/// OnTranslateEnd. While translating is set, zoom and pitch input are ignored.
/// </summary>
public class CameraNavigation : MonoBehaviour 
{
	public delegate void TranslateEndHandler();
	
	public event TranslateEndHandler OnTranslateEnd;
	
	public Transform posicionInicialCamara;
    public Transform posicionZona1;
    public Transform posicionZona2;
    public Transform posicionZona3;
    public Transform posicionZona4;
    public Transform posicionZona5;
    public Transform posicionZona6;
    public float translationTime = 1.5f;
    public bool translating;
	public bool MouseActivated = true;
	public bool pitchRoll;
    public float maxPitchAngle = 50f;
    public float minPitchAngle = 10f;
    public float minFieldOfView = 40f;
    public float maxFieldOfView = 60f;
    public float zoomSpeed = 10f;
    public float MouseSpeedMultiplier = 0.1f;
	public float MinDragOffset = 5f;
	public bool clickToEnterZone = false;
	
	private float mLastMouseY;

	
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (MouseActivated == false) return;
		
        // Only presses over an object reported by UICamera, and not on the GUI layer, start
        // pitching; on Android this also needs exactly one touch.
        if (Input.GetMouseButtonDown(0) && (UICamera.hoveredObject != null) && (UICamera.hoveredObject.layer != LayerMask.NameToLayer("GUI")))
		{
			bool prev = pitchRoll;
			pitchRoll = (Application.platform != RuntimePlatform.Android || Input.touchCount == 1);
			// The reference height resets only when pitching newly starts, so the first step does
			// not jump.
			if (!prev && pitchRoll)
			{
				mLastMouseY = Input.mousePosition.y;
			}
		}
		if (pitchRoll && Input.GetMouseButtonUp(0))
		{
			pitchRoll = false;
		}
		
		
		// The threshold ignores small movement. The offset is measured from the last height
		// HandleDrag used, and HandleDrag acts only while pitchRoll is set.
		float dragOffset = Mathf.Abs(mLastMouseY - Input.mousePosition.y);
		if (dragOffset > MinDragOffset && Input.touchCount < 2)
		{
			HandleDrag(0, Input.mousePosition.y, false);
		}
		
		if (Application.platform != RuntimePlatform.Android)
		{
			HandleZoom(Input.GetAxis("Mouse ScrollWheel"), false);
		}
	}
	
	public void HandleZoom(float amount, bool mobile)
	{
		if (mobile)
		{
			pitchRoll = false;
		}
		
		if (!translating && amount != 0)
		{
			camera.fieldOfView -= amount * zoomSpeed;
		}
		
			// The clamp runs even when no zoom was applied, so an out-of-range field of view is
			// pulled back on every call.
			camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, minFieldOfView, maxFieldOfView);
	}
	
	public void HandleDrag(float x, float y, bool force)
	{
		if (pitchRoll || force)
		{
			if (!translating)
			{
				// The pitch step is the height change times MouseSpeedMultiplier; for example, 30
				// pixels at 0.1 gives 3 degrees.
				float offset_y = (y - mLastMouseY) * MouseSpeedMultiplier;
				mLastMouseY = y;
				
				float oldAngle = camera.transform.eulerAngles.x;
				float newAngle = offset_y;
				
				// The step is shortened so the pitch lands exactly on the limit: at 48 degrees, a
				// step of 5 with a maximum of 50 becomes 2.
				if (oldAngle + newAngle > maxPitchAngle)
				{
					newAngle = maxPitchAngle - oldAngle;
				}
				else if (oldAngle + newAngle < minPitchAngle)
				{
					newAngle = minPitchAngle - oldAngle;
				}
					// Rotating about the camera's own right axis changes only its tilt.
					camera.transform.Rotate(camera.transform.right, newAngle, Space.World);
			}
		}
	}
	
	/// <summary>
	/// Ignored while a move is running; zones outside 1..6 return without moving and leave
	/// translating false.
	/// </summary>
	public void TranslateTo(int zona)
	{
		if (translating == true) return;
		
		Transform bufferCamara;
		
		switch (zona)
		{
		case 1:
			bufferCamara = posicionZona1;
			break;
		case 2:
			bufferCamara = posicionZona2;
			break;
		case 3:
			bufferCamara = posicionZona3;
			break;
		case 4:
			bufferCamara = posicionZona4;
			break;
		case 5:
			bufferCamara = posicionZona5;
			break;
		case 6:
			bufferCamara = posicionZona6;
			break;
		default:
			return;
		}
		
		// This is set before the tweens start, so further calls are ignored until EndTranslation
		// clears it.
		translating=true;
		
		// Records the target zone on a controller found by name, if one exists.
		GameObject POCtrl = GameObject.Find("PermanentObjectsController");
		if (POCtrl != null)
		{
			POCtrl.GetComponent<POController>().SetLastCamera(bufferCamara);
		}
		
		object[] hash = new object[2];
		hash[0] = transform;
		hash[1] = bufferCamara;
		// Only the move tween calls EndTranslation on completion; the rotate tween runs with the
		// same duration and ease.
		iTween.MoveTo(gameObject, iTween.Hash("position",bufferCamara,"time",translationTime,"easetype","easeInOutCubic","looptype","none","oncomplete","EndTranslation","oncompleteparams", hash));
        iTween.RotateTo(gameObject, iTween.Hash("rotation", bufferCamara, "time", translationTime,"easetype", "easeInOutCubic", "looptype", "none"));
	}

	/// <summary>
	/// Called when the move tween completes; parms is not read.
	/// </summary>
	public void EndTranslation(object[] parms)
	{
		translating = false;
		
		if (OnTranslateEnd != null)
		{
			OnTranslateEnd();
		}
	}
	
	/// <summary>
	/// Jumps at once without a tween and leaves translating unchanged.
	/// </summary>
	public void SetCameraPosition(Transform set)
	{
		transform.position = set.position;
		transform.rotation = set.rotation;
	}
	
	public void SetCameraPosition(int zona)
	{
		Transform set;
		switch (zona)
		{
		case 1:
			set = posicionZona1;
			break;
		case 2:
			set = posicionZona2;
			break;
		case 3:
			set = posicionZona3;
			break;
		case 4:
			set = posicionZona4;
			break;
		case 5:
			set = posicionZona5;
			break;
		case 6:
			set = posicionZona6;
			break;
		// Unknown zones fall back to zone 4, whereas TranslateTo ignores them.
		default:
			set = posicionZona4;
			break;
		}
		
		transform.position = set.position;
		transform.rotation = set.rotation;
	}
}
