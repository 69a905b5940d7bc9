// Replacement for the MPJoystick touch joystick script, not that script: written from its callers.
using UnityEngine;

// A GUITexture joystick: a touch that begins in its zone is latched; position is the finger's
// offset from the zone's centre, -1..1 on each axis.
[RequireComponent(typeof(GUITexture))]
public class MPJoystick : MonoBehaviour
{
	public Vector2 position;
	public int LastFingerId = -1;

	// Another control claims this finger.
	public void LatchedFinger(int fingerId)
	{
		if (LastFingerId == fingerId) ResetJoystick();
	}

	void ResetJoystick()
	{
		LastFingerId = -1;
		position = Vector2.zero;
	}

	void Update()
	{
		Rect zone = guiTexture.pixelInset;
		zone.x += transform.position.x * Screen.width;
		zone.y += transform.position.y * Screen.height;

		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (LastFingerId == -1 && touch.phase == TouchPhase.Began && zone.Contains(touch.position))
				LastFingerId = touch.fingerId;
			if (touch.fingerId != LastFingerId) continue;

			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				ResetJoystick();
				continue;
			}
			Vector2 offset = touch.position - zone.center;
			position = new Vector2(Mathf.Clamp(offset.x / (zone.width / 2), -1, 1), Mathf.Clamp(offset.y / (zone.height / 2), -1, 1));
		}
	}
}
