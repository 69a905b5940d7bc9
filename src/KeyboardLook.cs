using UnityEngine;

/// <summary>
/// The left and right arrow keys turn the object about the up axis; noInput stops it.
/// </summary>
public class KeyboardLook : MonoBehaviour
{
	public bool noInput = false;
	public float rotationSpeed = 90.0f; // degrees per second

	void Update ()
	{
		if (noInput) return;

		float turn = 0;
		if (Input.GetKey(KeyCode.RightArrow))
			turn += 1;
		if (Input.GetKey(KeyCode.LeftArrow))
			turn -= 1;

		transform.Rotate(Vector3.up, turn * rotationSpeed * Time.deltaTime, Space.World);
	}
}
