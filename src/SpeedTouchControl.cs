using UnityEngine;

public class SpeedTouchControl : MonoBehaviour
{
	public Camera orthoCam;
	public float textureHeight;
	public float paddingSuperior;
	public float paddingInferior;
	private float maxDiffPos;
	private float maxDiffNeg;
	private Rect touchZone; // region of the screen that for this joystick to accept input

    // control
    bool enumeratedJoysticks;
    private static MPJoystick[] joysticks;      // all joysticks in the game, so we know if another joystick is already latched

    bool released;

    public float Speed;                 // normalized lienear speed

    float yInicial;						// y position on the touch screen
    float yMaximo;						// second y position on the touch screen
    float diff;							// difference between yInicial and yMaximo

	bool accelerating;
	bool forward;
	public bool mouseControl;
	private bool MouseControlled;

    public float textureWidth = 1;
	public float numTexturas = 5;

    int indexTouch = -1;
    Touch theTouch;                     // the held finger's touch, found by its fingerId

	public float inertia = 0.9f;		// Decay velocity. Lower = less intertia
	public float stopThreshold = 0.1f;  // if you let go when its going very slow, stop it right away so you don't keep floating
	public float acceleration = 10;     // acceleration per touch. faster taps = greater acceleration

    public int IndexTouch
    {
        get { return indexTouch; }
    }

    void Start()
    {
		// The touch zone fills the height between the paddings, and its width follows the
		// texture's aspect, e.g. a height of 800, textureHeight 400 and textureWidth 1 give a
		// width of 2.
		float height = Screen.height - (paddingInferior + paddingSuperior);
		float textureScale = height / textureHeight;
		float width = textureWidth * textureScale;

		touchZone = new Rect(
			0f, 
			paddingInferior,
			width,
			height
			);

		Debug.Log(touchZone.center);

		// The object is placed at the zone centre, halfway between the near and far clip planes.
		transform.position = orthoCam.ScreenToWorldPoint(new Vector3(touchZone.center.x, touchZone.center.y, 0));
		float dist = orthoCam.nearClipPlane + ((orthoCam.farClipPlane - orthoCam.nearClipPlane) / 2);
		transform.position = transform.position + orthoCam.transform.forward * dist;

		float heightscale = (touchZone.height / Screen.height);
		float widthscale = (1f / numTexturas) * heightscale;

		transform.localScale = new Vector3(
			widthscale,
			heightscale,
			1f
			);

		// The drag limits are measured from the zone centre, so maxDiffNeg is below zero whenever
		// the centre sits above paddingInferior.
		maxDiffNeg = paddingInferior - touchZone.center.y;
		maxDiffPos = Screen.height - paddingSuperior - touchZone.center.y;
    }

    void Update()
    {
        if (!enumeratedJoysticks)
        {
            // we need to do this here, all code in a scene excuted on 
            // the first frame Update() is called. doing this in Start() is therefore possibly too early
            joysticks = (MPJoystick[])FindObjectsOfType(typeof(MPJoystick));
            enumeratedJoysticks = true;
        }

        if (released)
        {
            diff *= inertia;

			// if velocity is low enough, stop doing it all together
			if (Mathf.Abs(diff) < stopThreshold)
			{
				released = false;
				yInicial = 0f;
				yMaximo = 0f;
				diff = 0f;
			}
        }

        if (diff >= 0)
        {
            Speed = diff / maxDiffPos;
        }
        else
        {
            Speed = -diff / maxDiffNeg; 
        }

		// Mouse input goes through the same TouchDown, Drag and TouchUp path as touch. The mouse
		// press is not checked against touchZone.
		if (mouseControl && Input.GetMouseButtonDown (0)) {
			MouseControlled = true;
			TouchDown();
		}

		if (mouseControl && Input.GetMouseButtonUp (0)) {
			MouseControlled = false;
			TouchUp();
		}

		if (MouseControlled) {
			Drag ();
		}

        if (Input.touchCount > 0)
        {
            theTouch = new Touch();

            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).fingerId == indexTouch)
                {
                    theTouch = Input.GetTouch(i);
                    break;
                }
            }

            if (indexTouch >= 0)
            {
                // Here release is checked before drag, the reverse of SpeedSlider's order, so an
                // ending touch does not also drag on that frame.
                if (theTouch.phase == TouchPhase.Ended || theTouch.phase == TouchPhase.Canceled)
                {
                    TouchUp();
                    indexTouch = -1;
                }
            }

            if (indexTouch >= 0)
            {
                if (theTouch.phase == TouchPhase.Moved || theTouch.phase == TouchPhase.Stationary)
                {
                    Drag();
                }
            }

            bool validTouch = false;

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch currTouch = Input.GetTouch(i);

                if (currTouch.phase == TouchPhase.Began)
                {
                    if (touchZone.Contains(currTouch.position))
                    {
                        validTouch = true;
                    }
                }

                if (validTouch)
                {
                    if (indexTouch == -1 || indexTouch != currTouch.fingerId)
                    {
                        indexTouch = currTouch.fingerId;
                        theTouch = currTouch;
                        TouchDown();

                        // Only the finger just claimed is released on the other joysticks.
                        foreach (MPJoystick joy in joysticks)
                        {
                            if (joy != this) // don't cancel ourself
                            {
                                joy.LatchedFinger(currTouch.fingerId);
                            }
                        }
                        break;
                    }
                }
            }
        }
    }

    //
    // Control Functions
    //

    void TouchDown()
    {
        released = false;

		if (MouseControlled ) {
			yInicial = Input.mousePosition.y;
		} else {
			yInicial = theTouch.position.y;
		}

		// Speed starts from the zone centre, not from the press point, so pressing far from the
		// centre does not jump straight to full speed.
		yMaximo = touchZone.center.y;
		accelerating = true;

		if (yInicial < touchZone.center.y) {
			forward = false;
		} else {
			forward = true;
		}
    }

	void Drag ()
	{
		if (accelerating) {

			// If displacement goes from reverse to forward or vice versa,
			// cancel acceleration phase momentarily
			if (MouseControlled) {
				yInicial = Input.mousePosition.y;
			} else {
				yInicial = theTouch.position.y;
			}
			
			if (yInicial < touchZone.center.y) {
				forward = false;
			} else {
				forward = true;
			}
	
			float direction = 1;
			
			if (!forward) {
				direction *= -1;
			}

			// While accelerating, yMaximo moves toward the finger by acceleration pixels per
			// frame; the ramp ends once it reaches the finger.
			yMaximo += acceleration * direction;

			if (!forward && yMaximo < yInicial) {
				yMaximo = yInicial;
				accelerating = false;
			}
			if (forward && yMaximo > yInicial) {
				yMaximo = yInicial;
				accelerating = false;
			}

		} else if (MouseControlled) {
			yMaximo = Input.mousePosition.y;
		} else {
			yMaximo = theTouch.position.y;
		}

		// Speed comes from the offset from the zone centre, not from the touch-down point.
		diff = yMaximo - touchZone.center.y;
		diff = Mathf.Clamp (diff, maxDiffNeg, maxDiffPos);
	}
    
	void TouchUp()
	{
		released = true;
		yMaximo = 0f;
		indexTouch = -1;
	}
    
    // method used by other joysticks to telegraph touch claims
    public void LatchedFinger(int fingerId)
    {
        if (indexTouch == fingerId)
        {
            Release();
        }   
    }
    
    public void Release() 
    {
        TouchUp();
    }
 }
