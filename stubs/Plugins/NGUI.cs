// Replacement for the NGUI pieces the scripts call (UICamera, UIProgressBar, UISlider, UISprite,
// EventDelegate, TweenPosition), not NGUI: written from their callers.
using System.Collections.Generic;
using UnityEngine;

// On a camera: raycasts the mouse each frame and sends OnHover(true/false) when the hovered object
// changes.
public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;

	void Update()
	{
		GameObject hit = null;
		RaycastHit info;
		if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out info)) hit = info.collider.gameObject;
		if (hit == hoveredObject) return;

		GameObject previous = hoveredObject;
		hoveredObject = hit;
		if (previous != null) previous.SendMessage("OnHover", false);
		if (hit != null) hit.SendMessage("OnHover", true);
	}
}

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public void Execute()
	{
		if (mCallback != null) mCallback();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public class UIProgressBar : MonoBehaviour
{
	// The bar whose onChange is running.
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UISlider : UIProgressBar { }

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

// Tweens localPosition from 'from' to 'to' over duration; Play(false) runs it back.
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;

	float mFactor;
	float mDirection;

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
	}

	void Update()
	{
		if (mDirection == 0) return;
		mFactor = Mathf.Clamp01(mFactor + mDirection * Time.deltaTime / duration);
		transform.localPosition = Vector3.Lerp(from, to, mFactor);
		if (mFactor == 0 || mFactor == 1) mDirection = 0;
	}
}
