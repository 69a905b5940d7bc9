using UnityEngine;

/// <summary>
/// Turns touches into events: one finger drags, two fingers rotate and pinch, and the left mouse
/// button drags.
/// </summary>
public class MobileTouchControl : MonoBehaviour
{
	public delegate void DragHandler(Vector2 position, float distance);
	public delegate void TransformHandler(Vector2 center, float rotation, float scale);
	public delegate void MouseDragHandler(Vector3 delta);

	/// <summary>
	/// A finger touches down; distance is 0.
	/// </summary>
	public event DragHandler OnDragStart;

	/// <summary>
	/// The finger moves; distance is measured from where the drag started.
	/// </summary>
	public event DragHandler OnDrag;

	/// <summary>
	/// Two fingers: rotation in degrees and scale in pixels of finger distance, both since the last
	/// frame; scale is positive when the fingers spread.
	/// </summary>
	public event TransformHandler OnTransform;

	/// <summary>
	/// The mouse moves with the left button held; delta since the last frame.
	/// </summary>
	public event MouseDragHandler OnMouseDrag;

	private Vector2 mDragStartPos;
	private bool mTwoFingers;
	private float mLastDistance;
	private float mLastAngle;
	private Vector3 mLastMousePos;

	void Update ()
	{
		if (Input.touchCount == 1)
		{
			mTwoFingers = false;
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				mDragStartPos = touch.position;
				if (OnDragStart != null)
					OnDragStart(touch.position, 0);
			}
			else if (touch.phase == TouchPhase.Moved && OnDrag != null)
			{
				OnDrag(touch.position, Vector2.Distance(touch.position, mDragStartPos));
			}
		}
		else if (Input.touchCount == 2)
		{
			Vector2 first = Input.GetTouch(0).position;
			Vector2 second = Input.GetTouch(1).position;
			float distance = Vector2.Distance(first, second);
			float angle = Mathf.Atan2(second.y - first.y, second.x - first.x) * Mathf.Rad2Deg;

			// The first frame with two fingers only takes the reference values.
			if (mTwoFingers && OnTransform != null)
			{
				float rotation = angle - mLastAngle;
				if (rotation > 180) rotation -= 360;
				if (rotation < -180) rotation += 360;
				OnTransform((first + second) * 0.5f, rotation, distance - mLastDistance);
			}
			mTwoFingers = true;
			mLastDistance = distance;
			mLastAngle = angle;
		}
		else
		{
			mTwoFingers = false;
		}

		Vector3 delta = Input.mousePosition - mLastMousePos;
		if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && delta != Vector3.zero && OnMouseDrag != null)
		{
			OnMouseDrag(delta);
		}
		mLastMousePos = Input.mousePosition;
	}
}
