using UnityEngine;

/// <summary>
/// Moves the skier: steers the horizontal velocity toward inputMoveDirection, jumps from the ground,
/// falls by gravity and keeps to the ground below. currentSpeed (km/h), currentJump and maxJump (m)
/// are read by the HUD.
/// </summary>
public class CharacterMotor : MonoBehaviour
{
	public bool stopController = false;
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump = false;

	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();

	public float currentSpeed;
	public float currentJump;
	public float maxJump;

	/// <summary>
	/// The ground is looked for from this height above the feet, inside the skier's own collider.
	/// </summary>
	private float mGroundProbe = 0.1f;
	private float mTakeOffHeight;

	void Update ()
	{
		if (stopController) return;

		float dt = Time.deltaTime;
		Vector3 velocity = movement.velocity;
		Vector3 desired = inputMoveDirection * movement.maxForwardSpeed;
		Vector3 horizontal = Vector3.MoveTowards(new Vector3(velocity.x, 0, velocity.z), new Vector3(desired.x, 0, desired.z), movement.acceleration * dt);
		velocity.x = horizontal.x;
		velocity.z = horizontal.z;

		Vector3 position = transform.position;
		RaycastHit hit;
		bool grounded = Physics.Raycast(position + Vector3.up * mGroundProbe, Vector3.down, out hit) && hit.distance <= mGroundProbe + 0.01f;
		if (grounded && velocity.y <= 0)
		{
			velocity.y = 0;
			jumping.jumping = false;
			if (inputJump)
			{
				velocity.y = Mathf.Sqrt(2 * movement.gravity * jumping.baseHeight);
				jumping.jumping = true;
				mTakeOffHeight = position.y;
			}
		}
		else
		{
			velocity.y -= movement.gravity * dt;
		}

		Vector3 next = position + velocity * dt;

		// Looked for from above the higher of both heights, so a step that ends below the surface
		// still finds it; on the ground and not jumping, the skier follows it down slopes.
		Vector3 probe = new Vector3(next.x, Mathf.Max(position.y, next.y) + mGroundProbe, next.z);
		if (Physics.Raycast(probe, Vector3.down, out hit))
		{
			if (next.y < hit.point.y || (grounded && !jumping.jumping))
			{
				next.y = hit.point.y;
				if (velocity.y < 0) velocity.y = 0;
			}
		}

		transform.position = next;
		movement.velocity = velocity;

		currentSpeed = velocity.magnitude * 3.6f;
		currentJump = jumping.jumping ? Mathf.Max(0, next.y - mTakeOffHeight) : 0;
		maxJump = Mathf.Max(maxJump, currentJump);
	}
}

[System.Serializable]
public class CharacterMotorMovement
{
	public Vector3 velocity;
	public float maxForwardSpeed = 10.0f;
	public float acceleration = 30.0f;
	public float gravity = 10.0f;
}

[System.Serializable]
public class CharacterMotorJumping
{
	public bool jumping = false;
	public float baseHeight = 1.0f;
}
