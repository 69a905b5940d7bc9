using UnityEngine;

// Atach this script to a gui texture
public class SpeedSlider : MonoBehaviour
{
    
    float yPos;							// control initial y position
    
    public float Speed;					// normalized lienear speed
    
    float yInicial;						// y position on the touch screen
    float yMaximo;						// second y position on the touch screen
    float diff;							// difference between yInicial and yMaximo
    
    bool released;
    bool dragging;
    
    float left;
    float top;
    
    float width;
    float height;
    
    public Rect touchZone;              // region of the screen that for this joystick to accept input
    
    // Optional components
	// use this component to determine if screen resolution has changed
    public ScreenSizeObserver sizeObserver;  
    
    bool enumeratedJoysticks;
    
    /// <summary>
    /// Shared by every instance; it is filled on the first Update so that every joystick in the
    /// scene already exists.
    /// </summary>
    private static MPJoystick[] joysticks;      // all joysticks in the game, so we know if another joystick is already latched
    
    // control
    // speed...
    private float maxForwardSpeed = 1;		
    private float maxBackwardsSpeed = -1;	
    
    // max displacement...
    public float PaddingSuperior = 10f; // Minimum distance in % of the display height to the top of the screen.
    public float PaddingInferior = 10f; 		
    private float maxDiffPos = 350;
    private float maxDiffNeg = -350; 
    
    public float inertia = 0.9f;		// Decay velocity. Lower = less intertia
    public float stopThreshold = 0.1f;  // if you let go when its going very slow, stop it right away so you don't keep floating
    public float acceleration = 10;     // acceleration per touch. faster taps = greater acceleration
    
    int indexTouch = -1;
    Touch theTouch;                     // the held finger's touch, found by its fingerId
    
    public float HorizontalTouchZoneScale = 1;
    public float VerticalTouchZoneScale = 1;
    
    public int IndexTouch
    {
        get { return indexTouch; }
    }
    
    void Start()
    {
        // save the original positions
        left = guiTexture.pixelInset.x;
        top = guiTexture.pixelInset.y;
        
        width = guiTexture.pixelInset.width;
        height = guiTexture.pixelInset.height;

        yPos = transform.localPosition.y;
        // set max values
        float tempPos = Mathf.Floor(Screen.height * (1f-PaddingSuperior/100));
        maxDiffPos = tempPos - Mathf.Floor(yPos * Screen.height) + height;
        float tempNeg = Mathf.Floor(Screen.height * (PaddingInferior/100));
        // With a 10% bottom padding this is 100 - 200 + 50 = -50. Speed divides by this value, so
        // it must not be zero.
        maxDiffNeg = tempNeg - Mathf.Floor(yPos * Screen.height) + height;

        // define touch controller zone
        touchZone = guiTexture.pixelInset;
        
        // user can make the TouchControl more tolerant by using a larger zone than the texture
        // provides
        touchZone.width = width * HorizontalTouchZoneScale;
        touchZone.height = height * VerticalTouchZoneScale;
        
        // Centre of the texture in absolute pixels: the viewport position times the screen size,
        // plus the centre of the inset.
        float touchX = (transform.position.x * Screen.width) + guiTexture.pixelInset.center.x;
        float touchY = (transform.position.y * Screen.height) + guiTexture.pixelInset.center.y;
        
        touchZone.x = touchX - (touchZone.width * 0.5f);
        touchZone.y = touchY - (touchZone.height * 0.5f);

        if (sizeObserver != null)
        {
            sizeObserver.OnScreenSizeChanged += new ScreenSizeObserver.ScreenSizeChangedHandler(HandleOnScreenSizeChanged);
        }
        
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
            // After release, diff decays by inertia each frame, e.g. with 0.9 it goes 100, 90, 81,
            // and so on, until it drops below stopThreshold.
            diff *= inertia;
            
            // update gui texture
            guiTexture.pixelInset = new Rect(left, top, width, diff + height);
            
            // if velocity is low enough, stop doing it all together
            if (Mathf.Abs(diff) < stopThreshold)
            {
                guiTexture.pixelInset = new Rect(left, top, width, height);
                released = false;
                yInicial = 0f;
                yMaximo = 0f;
                diff = 0f;
            }
        }
        
        // Speed is normalised to the range -1 to 1. Dividing by maxDiffNeg, which is negative,
        // keeps reverse speed negative only while maxDiffNeg < 0.
        if (diff >= 0)
        {
            Speed = diff / maxDiffPos;
        }
        else
        {
            Speed = -diff / maxDiffNeg;
        }  

        if (Input.touchCount > 0)
        {
            // If the latched finger is not found, theTouch keeps its default phase, so neither
            // branch below runs for it.
            theTouch = new Touch();
            
            for (int i = 0;i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).fingerId == indexTouch)
                {
                    theTouch = Input.GetTouch(i);
                    break;
                }
            }
            
            if (indexTouch >= 0)
            {
                if (theTouch.phase == TouchPhase.Moved || theTouch.phase == TouchPhase.Stationary)
                {
                    Drag();
                }
            }
            
            if (indexTouch >= 0)
            {
                if (theTouch.phase == TouchPhase.Ended || theTouch.phase == TouchPhase.Canceled)
                {
                    TouchUp();
                    indexTouch = -1;
                }
            }
            
            bool validTouch = false;
            
            for (int i=0; i < Input.touchCount; i++)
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
                    // A new touch that begins in the zone takes over from any finger already held.
                    if (indexTouch == -1 || indexTouch != currTouch.fingerId)
                    {
                        indexTouch = currTouch.fingerId;
                        theTouch = currTouch;
                        TouchDown();
                        
                        // Every other joystick is told about the finger just claimed, so it is
                        // released there.
                        foreach(MPJoystick joy in joysticks)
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
        dragging = true;
        
        yInicial = theTouch.position.y;
        yMaximo = yInicial; 
    }
    
    void Drag()
    {
        yMaximo = theTouch.position.y;
        diff = yMaximo - yInicial;
        // The clamp keeps the stretched bar, and so Speed, within the padded screen limits.
        diff = Mathf.Clamp(diff, maxDiffNeg, maxDiffPos);
        
        // update gui texture
        guiTexture.pixelInset = new Rect(left, top, width, diff + height);
    }
    
    void TouchUp()
    {
        dragging = false;
        released = true;
        
        yMaximo = 0f;
        indexTouch = -1;
    }
    
    // accelerate method to allow you to 'tap' the JoystickOutput. 
    // Useful for applications where joystick drag isn't as intuitive, 
    // or where screen space is limited and you can't guarantee a good
    // control area
    public void Accelerate(bool forward)
    {
        released = false;
        
        if (forward)
        {
            diff += acceleration;
        }
        else
        {
            diff -= acceleration;
        }
        
        // A tap moves diff by acceleration, for example 10 pixels, inside the same limits a drag
        // uses.
        diff = Mathf.Clamp(diff, maxDiffNeg, maxDiffPos); // clamp it, but looks weird. 
        
        // update gui texture
        guiTexture.pixelInset = new Rect(left, top, width, diff + height);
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

    /// <summary>
    /// Only the drag limits are recomputed; touchZone and the cached inset keep their startup
    /// values.
    /// </summary>
    void HandleOnScreenSizeChanged(int newWidth, int newHeight)
    {
        yPos = transform.localPosition.y;

        // set max values
        float tempPos = Mathf.Floor(Screen.height * (1f-PaddingSuperior/100));
        maxDiffPos = tempPos - Mathf.Floor(yPos * Screen.height) + height;
        float tempNeg = Mathf.Floor(Screen.height * (PaddingInferior/100));
        maxDiffNeg = tempNeg - Mathf.Floor(yPos * Screen.height) + height;
    }
}
