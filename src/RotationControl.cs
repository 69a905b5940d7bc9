using UnityEngine;

public class RotationControl : MonoBehaviour {

	/// <summary>
	/// Touch control relative to the transform, rotate it with the two fingers
	/// </summary>
	public MobileTouchControl mMobileControl;
	
	/// <summary>
	/// scale invariant control
	/// </summary>
	public bool ScaleCorrection;

	/// <summary>
	/// Mouse Sensitivity X.
	/// </summary>
	public float MouseSensitivityX = 0.5f ;

	/// <summary>
	/// Mouse Sensitivity Y.
	/// </summary>
	public float MouseSensitivityY = 0.5f ;


	// Use this for initialization
	void Start () {
		// Rotation axes are taken from the main camera, so dragging turns the object relative to
		// the view.
		mCameraTm = Camera.mainCamera.transform ;

		mMobileControl.OnDrag += this.HandleMobileControlOnDrag;
		mMobileControl.OnDragStart += this.HandleMobileControlOnDragStart;
		mMobileControl.OnMouseDrag += this.HandleOnMouseDrag;
	}

	Transform mCameraTm ;
	Vector2 mStartDragPos ;

	void HandleMobileControlOnDragStart (Vector2 position, float distance)
	{
		mStartDragPos = position ;
	}

	void HandleMobileControlOnDrag (Vector2 position, float distance)
	{
		// The delta is measured from the previous event, so each move turns the object once.
		Vector3 delta = new Vector3(position.x - mStartDragPos.x, position.y - mStartDragPos.y, 0 );
		mStartDragPos = position ;
		
		float rotX = delta.x * MouseSensitivityX;
		float rotY = delta.y * MouseSensitivityY;

		DoRotation(rotX, rotY);
	}

	void HandleOnMouseDrag(Vector3 delta)
	{
		float rotX = delta.x * MouseSensitivityX;
		float rotY = delta.y * MouseSensitivityY;

		DoRotation(rotX, rotY);
	}

	void DoRotation(float rotX, float rotY)
	{
		float scale = 1;
		// Inverse of the X scale. At scale 2 each drag turns the object half as much.
		if(ScaleCorrection)
			scale = 1/transform.localScale.x ;
		
		// rotate around Y
		transform.RotateAroundLocal( mCameraTm.up , -rotX * (Mathf.Deg2Rad) * scale);
		transform.RotateAroundLocal( mCameraTm.right , rotY * (Mathf.Deg2Rad) * scale );
	}

}
