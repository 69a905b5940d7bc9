using UnityEngine;

/// <summary>
/// Orbits the camera around target at distance while the left mouse button drags; pitch stays
/// within yMinLimit..yMaxLimit.
/// </summary>
public class MouseOrbit : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public float minDistance = 2f;
	public float maxDistance = 20f;
	public float zoomSpeed = 10f;

	private float mX;
	private float mY;
	private bool mDragging;

	void Start ()
	{
		Vector3 angles = transform.eulerAngles;
		mX = angles.y;
		mY = angles.x > 180 ? angles.x - 360 : angles.x;
	}

	void LateUpdate ()
	{
		if (target == null) return;

		if (Input.GetMouseButtonDown(0))
			mDragging = true;
		if (!Input.GetMouseButton(0))
			mDragging = false;

		if (mDragging)
		{
			mX += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			mY -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
			mY = Mathf.Clamp(mY, yMinLimit, yMaxLimit);
		}

		Quaternion rotation = Quaternion.Euler(mY, mX, 0);
		transform.rotation = rotation;
		transform.position = rotation * new Vector3(0, 0, -distance) + target.position;
	}

	/// <summary>
	/// A positive amount moves closer: distance shrinks by amount * zoomSpeed, clamped to
	/// minDistance..maxDistance; mobile=true also ends any orbit drag.
	/// </summary>
	public void HandleZoom(float amount, bool mobile)
	{
		if (mobile)
		{
			mDragging = false;
		}

		distance = Mathf.Clamp(distance - amount * zoomSpeed, minDistance, maxDistance);
	}
}
