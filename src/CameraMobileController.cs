/*
 * Turns touch gestures from the MobileTouchControl on the same object into calls on this camera's
 * CameraNavigation. Pinch scale becomes zoom and drags become forced pitch changes. Start wires
 * the three handlers, and each drag is measured from the position saved when the drag started.
 */
using UnityEngine;

[RequireComponent(typeof(MobileTouchControl)), RequireComponent(typeof(Camera))]
public class CameraMobileController : MonoBehaviour 
{
	public float ScaleFactor = 2;
	public float DragSensivityX = 0.5f;
	public float DragSensivityY = 0.5f;
	
	private Camera mCamera;
	private CameraNavigation mCameraNavigation;
	private Vector2 mStartDragPos;
	
	// Use this for initialization
	void Start () 
	{
		mCamera = camera;
		if (mCamera != null)
		{
			mCameraNavigation = mCamera.GetComponent<CameraNavigation>();
		}
		
		MobileTouchControl touchControl = GetComponent<MobileTouchControl>();
		if (touchControl != null)
		{
			touchControl.OnTransform += HandleMobileTransform;
			touchControl.OnDragStart += HandleMobileControlOnDragStart;
			touchControl.OnDrag += HandleMobileDrag;
		}
	}

	void HandleMobileTransform(Vector2 center, float rotation, float scale)
	{
		if (mCameraNavigation != null)
		{
			// The zoom step is gesture scale times ScaleFactor times frame time. Passing true also
			// ends mouse-style pitching inside HandleZoom.
			mCameraNavigation.HandleZoom(scale * ScaleFactor * Time.deltaTime, true);
		}
	}
		
	void HandleMobileControlOnDragStart (Vector2 position, float distance)
	{
		mStartDragPos = position;
	}
	
	void HandleMobileDrag (Vector2 position, float distance)
	{
		if (mCameraNavigation != null)
		{
			// The offset is taken from the drag start, not the previous frame. HandleDrag turns
			// only the change in offset_y since its last call into pitch.
			Vector3 delta = new Vector3(position.x - mStartDragPos.x, position.y - mStartDragPos.y, 0);
			
			float offset_x = delta.x * DragSensivityX;
			float offset_y = delta.y * DragSensivityY;
			
			mCameraNavigation.HandleDrag(offset_x, offset_y, true);
		}
	}
}
