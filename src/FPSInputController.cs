using UnityEngine;

/// <summary>
/// Feeds the CharacterMotor from the Horizontal and Vertical axes, in the player's facing, and jumps
/// on Space; noInput stops both.
/// </summary>
public class FPSInputController : MonoBehaviour
{
	public bool noInput = false;

	void Update ()
	{
		CharacterMotor motor = GetComponent<CharacterMotor>();
		if (!motor) return;

		if (noInput)
		{
			motor.inputMoveDirection = Vector3.zero;
			motor.inputJump = false;
			return;
		}

		Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		if (direction.magnitude > 1)
			direction = direction.normalized;

		motor.inputMoveDirection = transform.rotation * direction;
		motor.inputJump = Input.GetKey(KeyCode.Space);
	}
}
