/*
 * Drives the zoom of the MouseOrbit on this camera from the scale of touch transform gestures;
 * only the transform event is subscribed.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
[RequireComponent (typeof(MouseOrbit))]
[RequireComponent (typeof(MobileTouchControl))]
public class CameraMobileDetailController : MonoBehaviour 
{
	public float ScaleFactor = 2;
	public float DragSensivityX = 0.5f;
	public float DragSensivityY = 0.5f;
	
	private Camera mCamera;
	private MouseOrbit mCameraOrbit;
	private Vector2 mStartDragPos;
	
	// Use this for initialization
	void Start () 
	{
		mCamera = camera;
		if (mCamera != null)
		{
			mCameraOrbit = mCamera.GetComponent<MouseOrbit>();
		}
		
		MobileTouchControl touchControl = GetComponent<MobileTouchControl>();
		if (touchControl != null)
		{
			touchControl.OnTransform += HandleMobileTransform;
		}
	}

	void HandleMobileTransform(Vector2 center, float rotation, float scale)
	{
		if (mCameraOrbit != null)
		{
			// The zoom step is gesture scale times ScaleFactor times frame time, passed with the
			// second argument true.
			mCameraOrbit.HandleZoom(scale * ScaleFactor * Time.deltaTime, true);
		}
	}
}
