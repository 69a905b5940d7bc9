using UnityEngine;

//This script controls the player speed and directions

//The main objective of this control was to obtain a hard to controll movement
//to the player. It is the player duty to maintain speed and avoid falls

//This control was used on the Winter Sports Augmented Reality game (android version).

//This script controls several values:
// The main idea is to 'push' the player forward based on the direction
// the players looks at. Friction is simulated using inertia slowdown.

// HOW TO Use:
// The RigidBodys: LeftSki and RightSki are the rigidbodys 
// that will help our player to go forward. 
//The MainBody RigidBody is the one of the player. The effect of pushing the player
//forward will be determined by forces affecting each ski and the main body

public class SkiPlayerControl : MonoBehaviour {
	public Rigidbody LeftSki;
	public Rigidbody RightSki;
	public Rigidbody MainBody;
	

	// These forces are the dinamic ones
	// X is left/right 0 is center
	// Y is up/down 0 is no up/down
	// Z is forward/backwards 0 is no backwards
	public Transform ForcePointFrontLeft;
	public Transform ForcePointBackLeft;
	public Transform ForcePointFrontRight;
	public Transform ForcePointBackRight;
	public Transform ForcePointCenterRight;
	public Transform ForcePointCenterLeft;
	
	//control values
	public float TurnSpeedIncrement;
	public float MaxTurnSpeed;
	public float MinTurnSpeed;
	public float ForwardSpeedIncrement;
	public float MaxForwardSpeed;
	public float MinForwardSpeed;
	
	public float TurnInertiaSlowdown;
	public float ForwardInertiaSlowdown;
	
	// Internal input vector
	private Vector3 mInputVector = Vector3.zero;
	
	// Use this for initialization
	void Start() {
		// Only the skis and the four front/back points are checked; the center points and MainBody
		// are not.
		if (LeftSki == null || RightSki == null || 
			ForcePointFrontLeft == null || ForcePointBackLeft == null ||
			ForcePointFrontRight == null || ForcePointBackRight == null) {
			Debug.LogError(	"Some or all parameters are null. Object will be disabled");
			// Disabling the object stops Update and FixedUpdate from reading the null references.
			gameObject.SetActive(false);
		}
		}
	
	// Update is called once per frame
	void Update() {
		//							input
		bool HorizMovement = true;
		bool VertMovement = true;
		
		//turn left/right
		if (Input.GetKey(KeyCode.LeftArrow)) {
			// Input ramps up at TurnSpeedIncrement per second and is clamped to the Min/Max turn
			// range.
			mInputVector.x -= TurnSpeedIncrement * Time.deltaTime;
		mInputVector.x = Mathf.Clamp(mInputVector.x, MinTurnSpeed, MaxTurnSpeed);
		HorizMovement = false;
		}
		if (Input.GetKey(KeyCode.RightArrow)) {
			mInputVector.x += TurnSpeedIncrement * Time.deltaTime;
		mInputVector.x = Mathf.Clamp(mInputVector.x, MinTurnSpeed, MaxTurnSpeed);
		HorizMovement = false;
		}
		//forward/backwards
		if (Input.GetKey(KeyCode.UpArrow)) {
			mInputVector.z += ForwardSpeedIncrement * Time.deltaTime;
		mInputVector.z = Mathf.Clamp(mInputVector.z, MinForwardSpeed, MaxForwardSpeed);
		VertMovement = false;
		}
		if (Input.GetKey(KeyCode.DownArrow)) {
			mInputVector.z -= ForwardSpeedIncrement * Time.deltaTime;
		mInputVector.z = Mathf.Clamp(mInputVector.z, MinForwardSpeed, MaxForwardSpeed);
		VertMovement = false;
		}
		
		// Without key input the value decays; a slowdown factor below 1 is needed for it to fade,
		// as at 1 and deltaTime 0.02 it keeps 98% each frame.
		if (HorizMovement) {
			mInputVector.x *= (TurnInertiaSlowdown * (1 - Time.deltaTime));
		}
		if (VertMovement) {
			mInputVector.z *= (ForwardInertiaSlowdown * (1 - Time.deltaTime));
		}
		
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate() {
		
		Vector3 FrontLeftFwd = LeftSki.transform.forward;
		Vector3 FrontLeftRight = LeftSki.transform.right;
		Vector3 FrontRightFwd = RightSki.transform.forward;
		Vector3 FrontRightRight = RightSki.transform.right;
		
		
		// The impulse is scaled by the step, Time.fixedDeltaTime, so the same input pushes the same
		// however long the scene has run.
		LeftSki.AddForceAtPosition((FrontLeftFwd * mInputVector.z + 
		                            FrontLeftRight * mInputVector.x)
		        * Time.fixedDeltaTime * 2.0f, ForcePointFrontLeft.position, ForceMode.Impulse);
		
		RightSki.AddForceAtPosition((FrontRightFwd * mInputVector.z
		                             + FrontRightRight * mInputVector.x)
		        * Time.fixedDeltaTime * 2.0f, ForcePointFrontRight.position, ForceMode.Impulse);
		
		// The body gets a quarter of the per-ski multiplier (0.5 against 2.0).
		MainBody.AddForce((MainBody.transform.forward * mInputVector.z
		                   + MainBody.transform.right * mInputVector.x) * Time.fixedDeltaTime * 0.5f, ForceMode.Impulse);
		
	}
	/*
	 * 
	 * Available for debuggin: draws the axes of each ski
	 * */
	void drawSkiAxes() {
		Debug.DrawRay(ForcePointFrontLeft.position, LeftSki.transform.up, Color.green);
		Debug.DrawRay(ForcePointFrontLeft.position, LeftSki.transform.right, Color.red);
		Debug.DrawRay(ForcePointFrontLeft.position, LeftSki.transform.forward, Color.blue);
		
		Debug.DrawRay(ForcePointFrontRight.position, RightSki.transform.up, Color.green);
		Debug.DrawRay(ForcePointFrontRight.position, RightSki.transform.right, Color.red);
		Debug.DrawRay(ForcePointFrontRight.position, RightSki.transform.forward, Color.blue);
	}
	
	/*
	 * 
	 * Available for debuggin: draws the forces being applied to the skis
	 * */
	void drawSkiForces() {
		Vector3 FrontLeftFwd = LeftSki.transform.forward;
		Vector3 FrontLeftRight = LeftSki.transform.right;
		Vector3 FrontRightFwd = RightSki.transform.forward;
		Vector3 FrontRightRight = RightSki.transform.right;
		Vector3 mainFwd = MainBody.transform.forward;
		Vector3 mainRight = MainBody.transform.right;
		
		Debug.DrawLine(ForcePointFrontLeft.position, ForcePointFrontLeft.position + FrontLeftFwd * mInputVector.z + 
		FrontLeftRight * mInputVector.x, Color.magenta);
		Debug.DrawLine(ForcePointFrontRight.position, ForcePointFrontRight.position +
		               FrontRightFwd * mInputVector.z + FrontRightRight * mInputVector.x, Color.magenta);
		Debug.DrawLine(MainBody.position, MainBody.position + mainFwd *
		               mInputVector.z + mainRight * mInputVector.x, Color.red);
	}
}
