using UnityEngine;
using CaldeVio;

/// <summary>
/// Tracks race time, resets the skier to the start pose, limits vertical climbing, brakes after the
/// finish and draws the scaled HUD.
/// </summary>
public class Player : MonoBehaviour
{
	public GUISkin m_GUISkin;		/// GUISkin used in this example
	public ScreenSizeObserver m_ScreenSizeObserver;
	public int m_mainMenuLevel = 0;
	public CheckpointManager m_CheckpointManager = null;

	private int m_NumCheckpoints = 0;
	//Racing control
	private float m_LastTime; 
	/// <summary>
	/// Accumulated race time in seconds; it grows only while m_Racing is true, in both Update and
	/// EndRace.
	/// </summary>
	private float m_TotalTime;
	private float m_LastSlowDown;
	/// <summary>
	/// Frame counter; m_LastPosition is refreshed only every m_MaxCounter + 1 frames, so
	/// GetVelocity spans several frames.
	/// </summary>
	private int m_Counter;
	private bool m_Racing = false;
	private bool m_Finished = false;
	//Speed Control
	public float m_SpeedTreshold = 0.1f;
	CharacterMotor m_Motor; 
	private Vector3 m_LastPosition;
	private Vector3 m_InitPosition;
	private Quaternion m_InitRotation;
	public float m_MaxHeight = 2.0f; // Max height that the player can rise vertically so that the player does not "climb" slopes
	public float m_SlowDownTime = 3f;
	public int m_resetLevel = 1;

	private float m_OriginalWidth = 0;
	private float m_OriginalHeight = 0;
	private int m_OriginalSize;
	private int m_OriginalLabelSize;

	private int m_MaxCounter = 10;
	private float m_Scale = 1;

	/**
	 * Accessors
	 * */
	public bool IsRacing
	{
		get{ return m_Racing; }
	}

	public bool IsFinished
	{
		get{ return m_Finished; }
	}

	/**
	 * 
	 * Methods
	 * */
	public void StartRace()
	{
		// Timing restarts from the current time so the time before the gate is never counted.
		m_LastTime = Time.time;
		m_TotalTime = 0.0f; 
		m_LastSlowDown = 0.0f;
		m_Racing = true;
		m_Finished = false;
	}

	public void EndRace()
	{
		float curTime = Time.time;
		
		if(m_Racing)
		{
			if(curTime > m_LastTime)
			{
				m_TotalTime += (curTime - m_LastTime);
				m_LastTime = curTime;
			}
		}
		// Stamped even when no race was running, so calling EndRace twice is harmless for the
		// total.
		m_LastSlowDown = Time.time;
		
		m_Racing = false;
		m_Finished = true;
	}

	/// <summary>
	/// Restores the pose captured in Start; when stop_controller is true the motor is also frozen
	/// and its inputs cleared.
	/// </summary>
	public void ResetToInit(bool stop_controller)
	{
		m_LastTime = 0.0f; 
		m_TotalTime = 0.0f;
		m_Racing = false;
		m_Finished = false;
		m_Counter = 0;
		m_LastPosition = m_InitPosition;
		transform.position = m_InitPosition; // Provide an initial point, which will be the effective "start line".
		transform.rotation = m_InitRotation; // The initial angle of the Player object can be tweaked to ensure the player starts up straight and/or to avoid steep angles.

		m_Motor = GetComponent<CharacterMotor>();
		
		if (stop_controller && m_Motor)
		{
			// We have a motor; those are the main controllers so we'll disable it so that it doens't attempt to chge the player direction and position.
			m_Motor.stopController = true;
			m_Motor.inputMoveDirection = Vector3.zero;
			m_Motor.inputJump = false;
		}
	}

	/// <summary>
	/// Displacement since the last sampled position, not per second; with m_MaxCounter 10 it covers
	/// up to 11 frames.
	/// </summary>
	public Vector3 GetVelocity()
	{
		return (transform.position - m_LastPosition);
	}

	/**
	 * 		Unity Methods
	 * */
	void Start () 
	{
		if(m_ScreenSizeObserver != null)
		{
			m_ScreenSizeObserver.OnScreenSizeChanged += (int newWidth, int newHeight) => 
			{
				// Scale to fit a 1920x1080 reference; at 960x1080 the result is min(0.5, 1) = 0.5.
				m_Scale = Mathf.Min(newWidth/ 1920f, newHeight / 1080f);
			};
		}
	
		// The skin's unscaled sizes are kept once so OnGUI can rescale from them every frame
		// without compounding.
		m_OriginalWidth = m_GUISkin.button.fixedWidth;
		m_OriginalHeight = m_GUISkin.button.fixedHeight;
		m_OriginalSize = m_GUISkin.button.fontSize;
		m_OriginalLabelSize = m_GUISkin.label.fontSize;
		m_Scale = Mathf.Min(Screen.width/ 1920f, Screen.height / 1080f);

		// The start pose must be captured before ResetToInit, which writes it back onto the
		// transform.
		m_InitPosition = transform.position;
		m_InitRotation = transform.rotation;
		m_LastPosition = m_InitPosition;

		ResetToInit(false);

		if(m_CheckpointManager != null)
			m_NumCheckpoints = m_CheckpointManager.m_checkpoints.Length ;
	}
	
	void Update () 
	{
		float curTime = Time.time;

		if(m_Racing)
		{
			if(curTime > m_LastTime)
			{
				///In case we haven't computed some frames properly (e.g. rendering non-important stuff)
				m_TotalTime += (curTime - m_LastTime);
				m_LastTime = curTime;
			}
		}

		// Pre-increment: with m_MaxCounter 10 the sample is taken on every eleventh frame.
		if(++m_Counter > m_MaxCounter)
		{
			m_LastPosition = transform.position;
			m_Counter = 0;
		}

		m_Motor = GetComponent<CharacterMotor>();
		
		// Skipped during a jump so a deliberate jump is not pulled back to the ground.
		if (m_Motor && ! m_Motor.jumping.jumping)
		{
			//We dont't want the player to climb vertically.
			//This slows it down if goes above the ground.
			RaycastHit hit;
			Ray ray = new Ray(transform.position, transform.TransformDirection(Vector3.down));
			if(Physics.Raycast(ray, out hit))
			{
				// Only when the ground below is farther than m_MaxHeight; also true when the ray
				// hits nothing below, since then nothing runs.
				if(hit.distance > m_MaxHeight)
				{
					Vector3 forward = transform.TransformDirection(Vector3.forward);
					m_Motor.movement.velocity  = forward.normalized * m_Motor.movement.velocity.magnitude;
					//Not fully
					m_Motor.movement.velocity.x = 0;
					m_Motor.movement.velocity.z = 0;
					// The downward push grows with height: at m_MaxHeight 2 and distance 3 it
					// subtracts 2 * 4 = 8.
					m_Motor.movement.velocity.y -= m_MaxHeight * (1 + hit.distance);
				}
			}
		}

		if(m_Finished)
		{
			// When the player has finished, we calculate its current inertia to make it stop at some point.

			if(m_Motor)
			{
				// Removes 1% per frame, so the decay depends on frame rate.
				m_Motor.movement.velocity -= m_Motor.movement.velocity * 0.01f;
			}

			FPSInputController inputCtr = GetComponent<FPSInputController>();
			if(inputCtr)
			{
				// We also disable the input controlling the displacement of the player.
				inputCtr.noInput = true;
			}

			// Look input is locked only once speed drops below 0.5, leaving the skier fully still.
			if(m_Motor.movement.velocity.magnitude < 0.5f)
			{
				// If the player stops, we disable the rotation too so the player is completely static.
				KeyboardLook kLook = GetComponent<KeyboardLook>();

				if(kLook)
				{
					kLook.noInput = true;
				}
			}
		}else
		{
			// If not finished, we enable the controls again.
			FPSInputController inputCtr = GetComponent<FPSInputController>();
			
			if(inputCtr)
			{
				inputCtr.noInput = false;
			}
			
			KeyboardLook kLook = GetComponent<KeyboardLook>();
			
			if(kLook)
			{
				kLook.noInput = false;
			}
		}
	}

	//this is a GUI example, can delete this part
	void OnGUI () 
	{
		//Set this gui skin
		if(m_GUISkin != null)
		{
			// Swaps the member with GUI.skin; the matching swap at the end restores both, so the
			// two swaps must stay paired.
			var prevSkin = GUI.skin;
			GUI.skin  = m_GUISkin;
			m_GUISkin = prevSkin;
		}

		float fixedWidth = GUI.skin.button.fixedWidth;
		float fixedHeight = GUI.skin.button.fixedHeight; 
		int fixedSize = GUI.skin.button.fontSize;
		int labelSize = GUI.skin.label.fontSize;

		// Scaled sizes are written into the live skin and the previous values restored at the end
		// so other GUIs see the originals.
		GUI.skin.button.fixedWidth      = m_Scale * m_OriginalWidth;
		GUI.skin.button.fixedHeight     = m_Scale * m_OriginalHeight;
		GUI.skin.button.fontSize        = (int)(m_Scale * m_OriginalSize);
		GUI.skin.label.fontSize         = (int)(m_Scale * m_OriginalLabelSize);

		Rect retryButton = new Rect(Screen.width - GUI.skin.button.fixedWidth - 10, 
		                            10, 
		                            GUI.skin.button.fixedWidth, 
		                            GUI.skin.button.fixedHeight);

		if (GUI.Button( retryButton , "Volver" ))
		{
			Application.LoadLevel(m_mainMenuLevel);
		}

		if(IsFinished)
		{
			Rect reinicioButton = new Rect(Screen.width - GUI.skin.button.fixedWidth - 10, 
			                            GUI.skin.button.fixedHeight + 20, 
			                            GUI.skin.button.fixedWidth, 
			                            GUI.skin.button.fixedHeight);
			
			if (GUI.Button( reinicioButton , "Reiniciar" ))
			{
				Application.LoadLevel(m_resetLevel);
			}
		}

		// The demo button uses a fixed 250 reference width, scaled like the others.
		GUI.skin.button.fixedWidth  = m_Scale * 250;
		Rect demoButton = new Rect(Screen.width - m_Scale * 250 - 10, 
		                           Screen.height - GUI.skin.button.fixedHeight - 20, 
		                           GUI.skin.button.fixedWidth, 
		                           GUI.skin.button.fixedHeight);

		GUI.Button( demoButton , "Version Demo" );

		System.TimeSpan t = System.TimeSpan.FromSeconds(m_TotalTime);
		// Shown as minutes, seconds and hundredths; 75.37 s gives 01' 15'' 37.00.
		string time = string.Format("{0:D2}' {1:D2}\'\' {2:F2}", 
		                            t.Minutes, 
		                            t.Seconds,
		                            t.Milliseconds / 10f);

		// 1.2 is subtracted and the result floored at 0, so small residual speeds show as 0.
		float speed = Mathf.Max(0f, m_Motor.currentSpeed - 1.2f);
		string speedInfo = speed.ToString("f2") + " Km/h"; 

		string jumpInfo = m_Motor.currentJump.ToString("f2") + " m";
		string maxJumpInfo = m_Motor.maxJump.ToString("f2") + " m";

		string checkpoint = "0/0";

		if(m_CheckpointManager != null)
			checkpoint = m_CheckpointManager.m_numCheckPointsPassed.ToString() + "/" + m_NumCheckpoints.ToString();

		string txt = "<color=#00AEABAB>Tiempo:</color> " + time
			+ " <color=#00AEABAB>Velocidad:</color> " + speedInfo 
			+ " <color=#00AEABAB>Salto:</color> " + jumpInfo
				+ " <color=#00AEABAB>Max. salto:</color> " + maxJumpInfo
			+ " <color=#00AEABAB>Puertas:</color> " + checkpoint;

		
		// Zero width lets the Rect width below apply to the status bar.
		GUI.skin.button.fixedWidth  = 0;
		Rect statusBar = new Rect(10, 
		                        10, 
		                        Screen.width - m_Scale * m_OriginalWidth - 30, 
		                        GUI.skin.button.fixedHeight);
		
		GUI.Button(statusBar, txt);

		GUI.skin.button.fixedWidth      = fixedWidth;
		GUI.skin.button.fixedHeight     = fixedHeight;
		GUI.skin.button.fontSize        = fixedSize;
		GUI.skin.label.fontSize         = labelSize;

		//Set the old skin back so we don't mess with any other GUI's
		if(m_GUISkin != null)
		{
			var prevSkin = GUI.skin;
			GUI.skin = m_GUISkin;
			m_GUISkin = prevSkin;
		}
	}
}
