using UnityEngine;

/// <summary>
/// The skier cube of the play mode: the Vertical axis moves it forward and Horizontal turns it.
/// </summary>
public class MoveCube : MonoBehaviour
{
	public float speed = 10.0f;
	public float turnSpeed = 90.0f; // degrees per second

	private Vector3 mStartPosition;
	private Quaternion mStartRotation;

	void Start ()
	{
		mStartPosition = transform.position;
		mStartRotation = transform.rotation;
	}

	void Update ()
	{
		transform.Rotate(Vector3.up, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, Space.World);
		transform.position += transform.forward * Input.GetAxis("Vertical") * speed * Time.deltaTime;
	}

	/// <summary>
	/// Puts the cube back where it started.
	/// </summary>
	public void ResetPosition ()
	{
		transform.position = mStartPosition;
		transform.rotation = mStartRotation;
	}
}
