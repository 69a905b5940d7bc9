/*
 * Tests the fly-through scripts, which scrub a camera's path clip of length 10 from speed controls
 * and keys and turn the main camera from drags, touches or look sticks. Cam builds the inactive
 * tagged camera with the clip, Join wires a touch script by field name, and Control builds a speed
 * control or stick at a known screen zone. Tests then set touches, keys or the mouse before Frames
 * and read ClipTime, control speeds and the camera's Euler angles. The recurring 0.02 factor is
 * the per-frame time step that time-scaled clip moves use.
 */
using System;
using UnityEngine;
using Xunit;

public class FlyThroughTests : Scene
{
	Animation mAnim;
	AnimationClip mClip = new AnimationClip { name = "Recorrido", length = 10 };

	/// <summary>
	/// The clip's play position, read through the Animation's state for the clip name.
	/// </summary>
	float ClipTime { get { return mAnim[mClip.name].time; } }

	// The inactive main camera faces -z; its Animation holds the path clip.
	GameObject Cam(Type script)
	{
		GameObject cam = Inactive("Main Camera", typeof(Camera), typeof(Animation), script);
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(0, 180, 0);
		mAnim = cam.animation;
		mAnim.AddClip(mClip, mClip.name);
		return cam;
	}

	// Sets fields by name, as a scene file does.
	GameObject Join(Type script, params object[] fields)
	{
		GameObject cam = Cam(script);
		Component s = cam.GetComponent(script);
		// Every script passed here needs CameraAnimation and CameraAnimationClip fields, because
		// these two lookups have no null check. The remaining name-value pairs are applied in
		// order, so a later pair overrides a field set earlier, and a name the script lacks is
		// skipped.
		script.GetField("CameraAnimation").SetValue(s, mAnim);
		script.GetField("CameraAnimationClip").SetValue(s, mClip);
		for (int i = 0; i < fields.Length; i += 2)
			script.GetField((string)fields[i])?.SetValue(s, fields[i + 1]);
		return cam;
	}

	// A control whose zone is centred on (50 + 1000 x, 550) of a 1000 x 1000 screen.
	static Component Control(Type type, float x = 0)
	{
		Screen.SetResolution(1000, 1000, false);
		GameObject go = Inactive(type.Name, typeof(GUITexture), type);
		go.transform.position = new Vector3(x, 0.5f, 0);
		go.guiTexture.pixelInset = new Rect(0, 0, 100, 100);
		SpeedSlider slider = go.GetComponent<SpeedSlider>();
		if (slider != null)
		{
			slider.PaddingSuperior = 30;
			slider.acceleration = 30;
		}
		SpeedTouchControl touch = go.GetComponent<SpeedTouchControl>();
		if (touch != null)
		{
			// The touch control gets its own orthographic camera, and with mouseControl on, a held
			// mouse button drives it as a finger does, which the frame-time test relies on.
			touch.orthoCam = new GameObject("Ortho").AddComponent<Camera>();
			touch.orthoCam.orthographic = true;
			touch.textureHeight = 200;
			touch.textureWidth = 100;
			touch.paddingInferior = 450;
			touch.paddingSuperior = 350;
			touch.mouseControl = true;
		}
		go.SetActive(true);
		return go.GetComponent(type);
	}

	static float Speed(Component c)
	{
		// A joystick's speed is the y of its stick position.
		return c is SpeedSlider s ? s.Speed : c is SpeedTouchControl t ? t.Speed : ((MPJoystick)c).position.y;
	}

	static Touch T(int id, TouchPhase phase, float x, float y, float dx = 0, float dy = 0)
	{
		return new Touch { fingerId = id, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };
	}

	/// <summary>
	/// Returns how far the clip moved while the key was held for the given number of frames.
	/// </summary>
	float Hold(KeyCode key, int frames)
	{
		float start = ClipTime;
		Input.SetKey(key, true);
		Frames(frames);
		Input.SetKey(key, false);
		return ClipTime - start;
	}

	static void Angles(float x, float y)
	{
		// The third argument of Assert.Equal is a count of decimal places, so angles are compared
		// rounded to two.
		Vector3 e = Camera.main.transform.eulerAngles;
		Assert.Equal(x, e.x, 2);
		Assert.Equal(y, e.y, 2);
	}

	// CameraNavigation4 on an inactive camera; a SpeedSlider and a look stick centred on (550, 550).
	CameraNavigation4 SliderAndStick()
	{
		SpeedSlider slider = (SpeedSlider)Control(typeof(SpeedSlider));
		MPJoystick stick = (MPJoystick)Control(typeof(MPJoystick), 0.5f);
		CameraNavigation4 nav = Cam(typeof(CameraNavigation4)).GetComponent<CameraNavigation4>();
		nav.clip = mClip;
		nav.useSlider = true;
		nav.slider = slider;
		nav.RotationSpeed = 50;
		nav.TouchJoystickRotation = stick;
		return nav;
	}

	[Fact]
	public void CameraNavigation4ArrowsScrubBySliderAndMouseOrStickTurns()
	{
		CameraNavigation4 nav = SliderAndStick();
		SpeedSlider slider = nav.slider;
		nav.cameraSpeed = 4;
		nav.backwardSpeed = 9;
		nav.maxPitch = 30;
		nav.gameObject.SetActive(true);
		Frames(1);
		// Three frames of up arrow must move the clip by cameraSpeed 4 × 0.3 × 0.02. Two idle
		// frames later the slider reads 0.27, which is 0.9 of 0.3, the same ratio the slider test
		// shows after release.
		Assert.Equal(4 * 0.3f * 0.02f, Hold(KeyCode.UpArrow, 3), 5);
		Frames(2);
		Assert.Equal(0.27f, slider.Speed, 5);
		Frames(100);
		Assert.Equal(2 * -0.3f * 0.02f, Hold(KeyCode.DownArrow, 3), 5);
		// Forty frames of down arrow would run past the start, and the clip time stops at 0.
		Hold(KeyCode.DownArrow, 40);
		Assert.Equal(0, ClipTime);
		Frames(100);

		// A drag 180 pixels right and 100 down turns the camera to pitch 30, which is maxPitch,
		// and to yaw 0; facing that way, the down arrow's step comes out positive, the reverse of
		// the earlier rewind.
		Input.mousePosition = new Vector3(500, 500, 0);
		Input.SetMouseButton(0, true);
		Frames(1);
		Input.mousePosition = new Vector3(680, 400, 0);
		Frames(1);
		Input.SetMouseButton(0, false);
		Angles(30, 0);
		Assert.Equal(2 * 0.3f * 0.02f, Hold(KeyCode.DownArrow, 3), 5);

		Application.platform = RuntimePlatform.Android;
		// On Android, a finger 40 pixels right of the look stick's centre turns the yaw 0.8
		// degrees in one frame.
		Input.SetTouches(T(0, TouchPhase.Began, 590, 550));
		Frames(1);
		Angles(30, 0.8f);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LookStickKeepsItsFingerWhileTheSpeedControlIsActive(bool useSlider)
	{
		CameraNavigation4 nav = SliderAndStick();
		if (!useSlider)
		{
			nav.useSlider = false;
			nav.touchControl = (SpeedTouchControl)Control(typeof(SpeedTouchControl));
		}
		nav.gameObject.SetActive(true);
		Application.platform = RuntimePlatform.Android;
		// The only touch is 40 pixels right of and 25 pixels above the stick's centre, and the
		// result must be the same whether a slider or a touch control handles speed.
		Input.SetTouches(T(0, TouchPhase.Began, 590, 575));
		Frames(1);
		Input.SetTouches(T(0, TouchPhase.Stationary, 590, 575));
		Frames(4);
		Angles(2.5f, 184);
	}

	[Fact]
	public void CameraNavigation4TouchControlIsScaledByFrameTime()
	{
		SpeedTouchControl touch = (SpeedTouchControl)Control(typeof(SpeedTouchControl));
		GameObject cam = Cam(typeof(CameraNavigation4));
		CameraNavigation4 nav = cam.GetComponent<CameraNavigation4>();
		nav.clip = mClip;
		nav.cameraSpeed = 4;
		nav.touchControl = touch;
		cam.SetActive(true);
		// The mouse stands 50 pixels above the control's centre; after ten frames the speed has
		// reached 0.5, and the next frame moves the clip by cameraSpeed 4 × 0.5 × 0.02.
		Input.mousePosition = new Vector3(50, 600, 0);
		Input.SetMouseButton(0, true);
		Frames(10);
		float start = ClipTime;
		Frames(1);
		Assert.Equal(0.5f, touch.Speed);
		Assert.Equal(start + 4 * 0.5f * 0.02f, ClipTime, 5);
	}

	[Fact]
	public void CameraNavigation5ArrowsStepAndDragTurnsWithinPitch()
	{
		GameObject cam = Cam(typeof(CameraNavigation5));
		CameraNavigation5 nav = cam.GetComponent<CameraNavigation5>();
		nav.clip = mClip;
		nav.cameraSpeed = 0.5f;
		nav.RotationSpeed = 2;
		nav.limitPitch = true;
		nav.maxPitch = 20;
		cam.SetActive(true);
		Frames(1);
		// Each frame of arrow moves the clip a fixed cameraSpeed 0.5 with no frame-time scaling.
		// Three frames give 1.5, two down frames bring it to 0.5, and the next two only reach 0,
		// the start. One drag frame turns the yaw by 5 × RotationSpeed 2 to 190 and stops the
		// pitch at maxPitch 20.
		Assert.Equal(1.5f, Hold(KeyCode.UpArrow, 3), 5);
		Assert.Equal(-1f, Hold(KeyCode.DownArrow, 2), 5);
		Assert.Equal(-0.5f, Hold(KeyCode.DownArrow, 2), 5);
		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse X", 5);
		Input.SetAxis("Mouse Y", 30);
		Frames(1);
		Angles(20, 190);
	}

	[Theory]
	[InlineData(typeof(SliderAndTouch), typeof(SpeedSlider), "MoveSlider")]
	[InlineData(typeof(AnimatedSliderAndTouch), typeof(SpeedTouchControl), "MoveSlider")]
	[InlineData(typeof(PadAndTouch), typeof(MPJoystick), "TouchJoystickMove")]
	public void ControlScrubsWhileAnotherFingerLooks(Type script, Type control, string field)
	{
		Component c = Control(control);
		Join(script, field, c).SetActive(true);
		// Finger 0 holds the control 25 pixels above its centre, while finger 1 starts on the
		// second frame and drags with deltas (10, 200). After each frame, expected adds the
		// control's current speed × 10 × 0.02, the model the clip time must match.
		Input.SetTouches(T(0, TouchPhase.Began, 50, 550));
		float expected = 0;
		for (int i = 0; i < 10; i++)
		{
			Frames(1);
			expected += Speed(c) * 10 * 0.02f;
			Input.SetTouches(T(0, TouchPhase.Moved, 50, 575), T(1, i == 0 ? TouchPhase.Began : TouchPhase.Moved, 700, 300, 10, 200));
		}
		Assert.True(expected > 0.1f);
		Assert.Equal(expected, ClipTime, 4);
		// Yaw 212 comes from 8 × 10 × 20 × 0.02 = 32. Finger 1 is read as Moved in 8 frames, each
		// with an x delta of 10; its Began frame and the touches set after the last frame add
		// nothing. Pitch 300 is -60, looking up.
		Angles(300, 180 + 8 * 10 * 20 * 0.02f);
	}

	// A camera pitched up 5 degrees reads 355; a still look finger, or idle sticks, keep that pitch.
	[Theory]
	[InlineData(typeof(SliderAndTouch), typeof(SpeedSlider), "MoveSlider")]
	[InlineData(typeof(AnimatedSliderAndTouch), typeof(SpeedTouchControl), "MoveSlider")]
	[InlineData(typeof(PadAndTouch), typeof(MPJoystick), "TouchJoystickMove")]
	[InlineData(typeof(VirtualGamePad), typeof(MPJoystick), "TouchJoystick")]
	public void LookKeepsAnUpwardStartingPitch(Type script, Type control, string field)
	{
		Component c = Control(control);
		// The same control is also passed as the look stick, and Join skips whichever of these
		// names the script lacks.
		GameObject cam = Join(script, field, c, "TouchJoystickRotation", c);
		cam.transform.rotation = Quaternion.Euler(-5, 180, 0);
		cam.SetActive(true);
		Input.SetTouches(T(0, TouchPhase.Began, 700, 300));
		Frames(2);
		Angles(355, 180);
	}

	[Theory]
	[InlineData(typeof(CameraNavigation4))]
	[InlineData(typeof(CameraNavigation5))]
	public void DragKeepsAnUpwardStartingPitchWithinTheLimits(Type script)
	{
		GameObject cam = script == typeof(CameraNavigation4) ? SliderAndStick().gameObject : Cam(script);
		Component nav = cam.GetComponent(script);
		script.GetField("clip").SetValue(nav, mClip);
		// Only some scripts have limitPitch, so it is set only where present. The start of -5
		// reads back as 355 and lies inside [-10, 20], so the first drag frame must not clamp it
		// as if it were 355.
		script.GetField("limitPitch")?.SetValue(nav, true);
		script.GetField("minPitch").SetValue(nav, -10f);
		script.GetField("maxPitch").SetValue(nav, 20f);
		cam.transform.rotation = Quaternion.Euler(-5, 180, 0);
		cam.SetActive(true);
		Input.SetMouseButton(0, true);
		Frames(1);
		Angles(355, 180);
	}

	[Fact]
	public void VirtualGamePadScrubsAndTurnsFasterNearCentre()
	{
		Component move = Control(typeof(MPJoystick)), turn = Control(typeof(MPJoystick), 0.5f);
		Join(typeof(VirtualGamePad), "TouchJoystick", move, "TouchJoystickRotation", turn).SetActive(true);
		// The move finger sits 25 pixels above its stick's centre, and the turn finger starts at
		// the turn stick's centre, then moves 100 pixels right. Over five frames the clip reaches
		// 5 × 0.5 × 10 × 0.02 = 0.5, and the yaw grows 35 a second over the four moved frames to
		// 182.8.
		Input.SetTouches(T(0, TouchPhase.Began, 50, 575), T(1, TouchPhase.Began, 550, 550));
		Frames(1);
		Input.SetTouches(T(0, TouchPhase.Moved, 50, 575), T(1, TouchPhase.Moved, 650, 550));
		Frames(4);
		Assert.Equal(5 * 0.5f * 10 * 0.02f, ClipTime, 4);
		Angles(0, 180 + 4 * 35 * 0.02f);
		// With the move finger ended, the clip stays at 0.5 and the yaw grows 50 a second instead:
		// 182.8 + 5.
		Input.SetTouches(T(0, TouchPhase.Ended, 50, 575), T(1, TouchPhase.Moved, 650, 550));
		Frames(5);
		Assert.Equal(0.5f, ClipTime, 4);
		Angles(0, 182.8f + 5 * 50 * 0.02f);
	}

	[Fact]
	public void SpeedSliderStretchesWithDragAndDecays()
	{
		SpeedSlider slider = (SpeedSlider)Control(typeof(SpeedSlider));
		// A finger 60 pixels above the centre stretches the slider to 160 pixels with speed 0.2,
		// and one at the top stops it at 400 with speed 1; both fit speed = (height - 100) / 300.
		// After release the speed reads 0.9, then reaches 0 within 100 frames, with the height
		// back at 100.
		Input.SetTouches(T(0, TouchPhase.Began, 50, 550));
		Frames(1);
		Input.SetTouches(T(0, TouchPhase.Moved, 50, 610));
		Frames(2);
		Assert.Equal(160, slider.guiTexture.pixelInset.height);
		Assert.Equal(0.2f, slider.Speed, 5);
		Input.SetTouches(T(0, TouchPhase.Moved, 50, 1000));
		Frames(2);
		Assert.Equal(400, slider.guiTexture.pixelInset.height);
		Assert.Equal(1, slider.Speed);
		Input.SetTouches(T(0, TouchPhase.Ended, 50, 1000));
		Frames(1);
		Input.SetTouches();
		Frames(1);
		Assert.Equal(0.9f, slider.Speed, 5);
		Frames(100);
		Assert.Equal(0, slider.Speed);
		Assert.Equal(100, slider.guiTexture.pixelInset.height);
	}

	[Fact]
	public void SpeedTouchControlRampsTowardFingerAndDecays()
	{
		SpeedTouchControl touch = (SpeedTouchControl)Control(typeof(SpeedTouchControl));
		// A finger 50 pixels below the centre ramps the speed toward -0.5: -0.2 after three frames
		// and -0.5 after ten more. Once released it reads -0.45, which is 0.9 of -0.5, and it
		// reaches 0.
		Input.SetTouches(T(0, TouchPhase.Began, 50, 550));
		Frames(1);
		// Halfway between the clip planes in front of the camera: 0.3 + (1000 - 0.3) / 2.
		Assert.Equal(500.15f, touch.transform.position.z, 3);
		Input.SetTouches(T(0, TouchPhase.Moved, 50, 500));
		Frames(3);
		Assert.Equal(-0.2f, touch.Speed, 5);
		Frames(10);
		Assert.Equal(-0.5f, touch.Speed, 5);
		Input.SetTouches(T(0, TouchPhase.Ended, 50, 500));
		Frames(1);
		Input.SetTouches();
		Frames(1);
		Assert.Equal(-0.45f, touch.Speed, 5);
		Frames(100);
		Assert.Equal(0, touch.Speed);
	}

	[Theory]
	[InlineData(typeof(SpeedSlider), 0.25f)]
	[InlineData(typeof(SpeedTouchControl), 0.75f)]
	public void HeldFingerIsReadByItsId(Type control, float speed)
	{
		Component c = Control(control);
		// Finger id 2, not 0, moves 75 pixels up. The slider reads 0.25, which fits (height - 100)
		// / 300 for a height of 175, and the touch control reads 0.75.
		Input.SetTouches(T(2, TouchPhase.Began, 50, 550));
		Frames(1);
		Input.SetTouches(T(2, TouchPhase.Moved, 50, 625));
		Frames(10);
		Assert.Equal(speed, Speed(c), 5);
	}

	[Fact]
	public void AyudaWebClickStartsFlyThroughAndGoes()
	{
		SpeedSlider slider = (SpeedSlider)Control(typeof(SpeedSlider));
		slider.gameObject.SetActive(false);
		GameObject cam = Cam(typeof(CameraNavigation4));
		CameraNavigation4 nav = cam.GetComponent<CameraNavigation4>();
		nav.clip = mClip;
		nav.useSlider = true;
		nav.slider = slider;
		nav.enabled = false;
		cam.SetActive(true);
		GameObject texto = Inactive("Texto", typeof(GUIText));
		GameObject ayuda = Inactive("Ayuda", typeof(BoxCollider), typeof(AyudaWeb));
		AyudaWeb web = ayuda.GetComponent<AyudaWeb>();
		// The help object is wired to a disabled CameraNavigation4 and to an inactive slider and
		// text. A click, sent as mouse down then mouse up, must enable the navigation, show both,
		// play the clip and destroy the help object.
		web.mainCamera = cam;
		web.textodistancia = texto;
		web.speedSlider = slider.gameObject;
		ayuda.SetActive(true);
		Frames(1);
		ayuda.SendMessage("OnMouseDown");
		ayuda.SendMessage("OnMouseUp");
		Frames(1);
		Assert.True(nav.enabled && texto.activeSelf && slider.gameObject.activeSelf && mAnim.IsPlaying(mClip.name));
		Assert.True(ayuda == null);
	}

	void Deactivates(GameObject cam)
	{
		cam.SetActive(true);
		// Two frames run with console output captured; the script must log a message containing
		// "not assigned", throw nothing and deactivate its own camera.
		string log = Console(() => Frames(2));
		Assert.Contains("not assigned", log);
		Assert.DoesNotContain("Exception", log);
		Assert.False(cam.activeSelf);
	}

	[Theory]
	[InlineData(typeof(SliderAndTouch), typeof(SpeedSlider), "CameraAnimation")]
	[InlineData(typeof(AnimatedSliderAndTouch), typeof(SpeedTouchControl), "CameraAnimationClip")]
	[InlineData(typeof(AnimatedSliderAndTouch), typeof(SpeedTouchControl), "MoveSlider")]
	public void SliderScriptMissingReferenceDeactivates(Type script, Type control, string missing)
	{
		// The trailing pair nulls the named field after Join has set it.
		Deactivates(Join(script, "MoveSlider", Control(control), missing, null));
	}

	[Theory]
	[InlineData(typeof(PadAndTouch), "TouchJoystickMove")]
	[InlineData(typeof(VirtualGamePad), "TouchJoystickRotation")]
	public void PadScriptMissingJoystickDeactivates(Type script, string missing)
	{
		Component stick = Control(typeof(MPJoystick));
		// All three joystick names are given so that either script gets its sticks; Join skips the
		// names a script lacks, and the final pair nulls the one under test.
		Deactivates(Join(script, "TouchJoystickMove", stick, "TouchJoystick", stick, "TouchJoystickRotation", stick, missing, null));
	}
}
