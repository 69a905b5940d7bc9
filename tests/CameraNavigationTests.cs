using UnityEngine;
using Xunit;

public class CameraNavigationTests : Scene
{
	POController mPO;
	CameraNavigation mNav;
	Transform[] mZones = new Transform[7];

	public CameraNavigationTests()
	{
		GameObject po = Inactive("PermanentObjectsController", typeof(POController));
		mPO = po.GetComponent<POController>();
		mPO.Logo = false;
		po.SetActive(true);
		Frames(1);

		GameObject cam = Inactive("Camera", typeof(Camera), typeof(CameraNavigation), typeof(CameraMobileController));
		cam.transform.rotation = Quaternion.Euler(30, 0, 0);
		mNav = cam.GetComponent<CameraNavigation>();
		for (int i = 1; i <= 6; i++)
		{
			mZones[i] = new GameObject("Zona" + i).transform;
			mZones[i].position = new Vector3(i * 100, 50, 0);
			mZones[i].rotation = Quaternion.Euler(20, i * 30, 0);
		}
		mNav.posicionZona1 = mZones[1];
		mNav.posicionZona2 = mZones[2];
		mNav.posicionZona3 = mZones[3];
		mNav.posicionZona4 = mZones[4];
		mNav.posicionZona5 = mZones[5];
		mNav.posicionZona6 = mZones[6];
		cam.SetActive(true);
		Frames(1);
	}

	static void AtZone(Transform t, Transform zone)
	{
		// A transform counts as being at a zone when it is within 0.01 units and 0.1 degrees of
		// it.
		Assert.True(Vector3.Distance(t.position, zone.position) < 0.01f);
		Assert.True(Quaternion.Angle(t.rotation, zone.rotation) < 0.1f);
	}

	/// <summary>
	/// World Euler x, which starts at 30 from the constructor.
	/// </summary>
	float Pitch { get { return mNav.transform.eulerAngles.x; } }

	static Touch T(float x, TouchPhase phase = TouchPhase.Moved, float y = 100)
	{
		return new Touch { position = new Vector2(x, y), phase = phase };
	}

	[Fact]
	public void TranslateToGlidesToTheZoneOnceAndTellsThePOController()
	{
		// The controller records zone 2 as soon as TranslateTo is called. After 25 frames x lies
		// between 20 and 40 on the way from 0 to 200. The call for zone 3 made mid-glide must
		// change nothing, so the camera ends at zone 2 and the end event fires once.
		int ends = 0;
		mNav.OnTranslateEnd += () => ends++;
		mNav.TranslateTo(2);
		AtZone(mPO.GetLastCamera(), mZones[2]);

		Frames(25);
		Assert.True(mNav.translating);
		Assert.InRange(mNav.transform.position.x, 20f, 40f);
		mNav.TranslateTo(3);

		Frames(55);
		AtZone(mNav.transform, mZones[2]);
		AtZone(mPO.GetLastCamera(), mZones[2]);
		Assert.False(mNav.translating);
		Assert.Equal(1, ends);
	}

	[Fact]
	public void AnUnknownZoneLeavesNavigationFree()
	{
		// No zone 7 exists, so no glide starts and the camera stays at the origin, yet a later
		// call for zone 1 still works.
		mNav.TranslateTo(7);
		Assert.False(mNav.translating);
		Frames(5);
		Assert.Equal(Vector3.zero, mNav.transform.position);

		mNav.TranslateTo(1);
		Frames(80);
		AtZone(mNav.transform, mZones[1]);
	}

	[Fact]
	public void SetCameraPositionJumpsAndFallsBackToZone4()
	{
		mNav.SetCameraPosition(5);
		AtZone(mNav.transform, mZones[5]);
		mNav.SetCameraPosition(9);
		AtZone(mNav.transform, mZones[4]);
	}

	[Fact]
	public void ScrollWheelZoomsWithinTheFieldOfViewLimitsButNotOnAndroid()
	{
		// From the default 60, a 0.5 wheel step gives 55, and the Android frame leaves it there; a
		// -5 step would go far past 60 but stops at that upper limit.
		Input.SetAxis("Mouse ScrollWheel", 0.5f);
		Frames(1);
		Assert.Equal(55f, mNav.camera.fieldOfView, 3);

		Application.platform = RuntimePlatform.Android;
		Frames(1);
		Assert.Equal(55f, mNav.camera.fieldOfView, 3);

		Application.platform = RuntimePlatform.WindowsPlayer;
		Input.SetAxis("Mouse ScrollWheel", -5f);
		Frames(1);
		Assert.Equal(60f, mNav.camera.fieldOfView, 3);
	}

	[Fact]
	public void DragOverTheSceneButNotOverTheGuiPitchesTheCamera()
	{
		// Moving up 30 pixels raises the pitch from 30 to 33, 0.1 degree a pixel; the further 570
		// pixels would pass 50, where the drag stops. Once the hovered object is on the GUI layer,
		// the drag is ignored.
		UICamera.hoveredObject = new GameObject("Ground");
		Input.mousePosition = new Vector3(500, 300, 0);
		Input.SetMouseButton(0, true);
		Frames(1);
		Input.mousePosition = new Vector3(500, 330, 0);
		Frames(1);
		Assert.Equal(33f, Pitch, 2);
		Input.mousePosition = new Vector3(500, 900, 0);
		Frames(1);
		Assert.Equal(50f, Pitch, 2);

		Input.SetMouseButton(0, false);
		Frames(1);
		UICamera.hoveredObject.layer = LayerMask.NameToLayer("GUI");
		Input.SetMouseButton(0, true);
		Frames(1);
		Input.mousePosition = new Vector3(500, 300, 0);
		Frames(1);
		Assert.Equal(50f, Pitch, 2);
	}

	[Fact]
	public void MobilePinchZoomsAndOneFingerDragPitches()
	{
		// Spreading two fingers from 100 to 110 pixels apart narrows the view from 60 to 56; after
		// that, one finger moving 60 pixels up raises the pitch from 30 to 33.
		Input.SetTouches(T(100), T(200));
		Frames(1);
		Input.SetTouches(T(95), T(205));
		Frames(1);
		Assert.Equal(56f, mNav.camera.fieldOfView, 3);

		Input.SetTouches(T(300, TouchPhase.Began));
		Frames(1);
		Input.SetTouches(T(300, TouchPhase.Moved, 160));
		Frames(1);
		Assert.Equal(33f, Pitch, 2);
	}

	[Fact]
	public void MobileDetailPinchZoomsTheOrbitWithinItsLimits()
	{
		GameObject cam = Inactive("Detail", typeof(CameraMobileDetailController));
		MouseOrbit orbit = cam.GetComponent<MouseOrbit>();
		cam.SetActive(true);
		// The same 10-pixel spread gives an orbit distance of 6, and spreading to 300 pixels apart
		// stops at 2, the lower limit.
		Input.SetTouches(T(100), T(200));
		Frames(1);
		Input.SetTouches(T(95), T(205));
		Frames(1);
		Assert.Equal(6f, orbit.distance, 3);
		Input.SetTouches(T(0), T(300));
		Frames(1);
		Assert.Equal(2f, orbit.distance, 3);
	}

	[Fact]
	public void MouseOrbitDragCirclesTheTargetWithinThePitchLimit()
	{
		GameObject cam = Inactive("Detail", typeof(MouseOrbit));
		cam.GetComponent<MouseOrbit>().target = mZones[1];
		cam.SetActive(true);
		// Forty frames of dragging right and down leave the camera 10 units from zone 1, pitched
		// at the 80-degree limit with yaw 200.
		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", -1);
		Frames(40);
		Input.SetMouseButton(0, false);
		Frames(5);

		Assert.Equal(10f, Vector3.Distance(cam.transform.position, mZones[1].position), 3);
		Assert.Equal(80f, cam.transform.eulerAngles.x, 2);
		Assert.Equal(200f, cam.transform.eulerAngles.y, 2);
	}
}
