/*
 * Drives GUI scaling, panel, fader, trigger, button and slope-display components through scripted
 * frames, mouse input and screen resizes, then checks what they display. The helpers at the top
 * put each component on an object from the base class's Inactive, set its fields there, and only
 * then call SetActive(true), so the component starts with its configuration in place. Mouse places
 * the cursor, sets button 0 and runs one engine frame. Slope builds a shared scene of start, end,
 * main camera and ground under a display, and Panel builds a configured FixedPanel that two tests
 * share.
 */
using UnityEngine;
using Xunit;

public class GuiTests : Scene
{
	/// <summary>
	/// Adds T to the object that Inactive makes under T's name, together with the extra component
	/// types. Callers then reach the object through T.
	/// </summary>
	static T Inactive<T>(params System.Type[] with) where T : Component
	{
		return Inactive(typeof(T).Name, with).AddComponent<T>();
	}

	/// <summary>
	/// Text components get a GUIText beside them, which later checks read through guiText.
	/// </summary>
	static T Text<T>() where T : Component
	{
		return Inactive<T>(typeof(GUIText));
	}

	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Runs exactly one frame, so each call is a single press, hold or release step. The button and
	/// link tests pair a down call with an up call to act out a drag.
	/// </summary>
	static void Mouse(float x, float y, bool down)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, down);
		Engine.Frame();
	}

	[Fact]
	public void ObserverFiresFirstAndOnEachChange()
	{
		string sizes = "";
		new GameObject("Observer").AddComponent<ScreenSizeObserver>().OnScreenSizeChanged += (w, h) => sizes += w + "x" + h + " ";
		// The first report comes without any resize and carries the starting 1024x768. The second
		// follows the switch to 1280x720, and no reports appear in between, so frames with an
		// unchanged size raise nothing.
		Frames(2);
		Screen.SetResolution(1280, 720, false);
		Frames(2);
		Assert.Equal("1024x768 1280x720 ", sizes);
	}

	[Fact]
	public void TextScalerScalesByHeightOnEachChange()
	{
		GUITextScaler scaler = Text<GUITextScaler>();
		scaler.X = 100;
		scaler.Y = 50;
		scaler.ScreenSizeChangeObserver = new GameObject("Observer").AddComponent<ScreenSizeObserver>();
		scaler.gameObject.SetActive(true);
		Frames(1);
		Assert.Equal(17, scaler.guiText.fontSize);
		Screen.SetResolution(1280, 720, false);
		Frames(1);
		// At 720 rows the expected offset (66.7, 33.3) is X and Y times two thirds, and the font
		// size drops from 17 to 16.
		Assert.Equal(16, scaler.guiText.fontSize);
		Assert.Equal("(66.7, 33.3)", scaler.guiText.pixelOffset.ToString());
	}

	[Theory]
	[InlineData(false, false, 50, 25)]
	[InlineData(true, false, 100, 50)]
	[InlineData(true, true, 910, 245)]
	public void TextureScalerInsetUsesSmallerRatio(bool keepXY, bool centre, float x, float y)
	{
		Screen.SetResolution(1920, 540, false);
		GUITextureScaler scaler = Inactive<GUITextureScaler>();
		scaler.guiTexture.texture = new Texture2D(200, 100);
		scaler.X = 100;
		scaler.Y = 50;
		scaler.DontRecalculateXY = keepXY;
		scaler.CenterScreen = centre;
		scaler.gameObject.SetActive(true);
		Frames(1);
		// The expected inset size, 100 by 50, is the 200 by 100 texture halved on both axes.
		// Without DontRecalculateXY the position 100, 50 is halved too, giving 50, 25. With it
		// set, 100, 50 stays. With CenterScreen the inset sits at ((1920 - 100) / 2, (540 - 50) /
		// 2) = (910, 245).
		Assert.Equal(new Rect(x, y, 100, 50), scaler.guiTexture.pixelInset);
	}

	[Fact]
	public void TextureScalerWithoutTextureLogsIt()
	{
		Inactive<GUITextureScaler>().gameObject.SetActive(true);
		// Activating with no texture must log the message; the log is captured over one frame.
		Assert.Contains("GUITextureScaler: Missing texture", Console(() => Frames(1)));
	}

	FixedPanel Panel()
	{
		Screen.SetResolution(1280, 720, false);
		FixedPanel panel = Inactive<FixedPanel>();
		panel.GUICamera = new GameObject("GUICamera").AddComponent<Camera>();
		panel.GUICamera.orthographic = true;
		// At 720 rows an orthographic size of 360 spans 720 world units, which is one unit per
		// pixel vertically.
		panel.GUICamera.orthographicSize = 360;
		panel.Offset = new Vector3(100, 50, 10);
		panel.Size = new Vector2(300, 150);
		panel.DisplayMaterial = new Material((Shader)null);
		panel.ScreenSizeChangeObserver = new GameObject("Observer").AddComponent<ScreenSizeObserver>();
		panel.gameObject.SetActive(true);
		return panel;
	}

	[Fact]
	public void FixedPanelCoversItsRectAndRebuilds()
	{
		FixedPanel panel = Panel();
		BoxCollider box = panel.GetComponent<BoxCollider>();
		// The UVs run (0,0), (1,0), (1,1), (0,1): one quad corner per vertex in that order, with
		// the whole texture over the panel.
		Assert.Equal(new[] { Vector2.zero, new Vector2(1, 0), Vector2.one, new Vector2(0, 1) }, panel.GetComponent<MeshFilter>().sharedMesh.uv);
		Assert.Same(panel.DisplayMaterial, panel.renderer.sharedMaterial);
		Assert.True(box.isTrigger);
		// The trigger box is 200 by 100, two thirds of the 300 by 150 Size.
		Assert.Equal("(-473.3, -276.7, 0.0) (200.0, 100.0, 0.0)", box.center + " " + box.size);
		Screen.SetResolution(1440, 1080, false);
		Frames(1);
		// After the resize to 1440 by 1080 only the x of the centre moves, by 160, which shows the
		// observer made the panel rebuild.
		Assert.Equal("(-313.3, -276.7, 0.0)", box.center.ToString());
	}

	[Fact]
	public void DestroyedFixedPanelDestroysItsMesh()
	{
		FixedPanel panel = Panel();
		Mesh mesh = panel.GetComponent<MeshFilter>().sharedMesh;
		Object.DestroyImmediate(panel.gameObject);
		// Unity's overloaded == reports a destroyed object as null, so this proves the mesh was
		// destroyed with the panel.
		Assert.True(mesh == null);
	}

	[Fact]
	public void AlphaFaderFadesThenRemovesItself()
	{
		GUITextAlphaFader fader = Text<GUITextAlphaFader>();
		fader.FadeDelay = 1;
		fader.gameObject.SetActive(true);
		// Seven half-second frames, 3.5 in all, leave alpha at exactly 0.5. Six more, 6.5 in all,
		// and the fader has removed itself.
		Frames(7, 0.5f);
		Assert.Equal(0.5f, fader.guiText.color.a);
		Frames(6, 0.5f);
		Assert.Null(fader.GetComponent<GUITextAlphaFader>());
	}

	[Fact]
	public void AnimatorSnapsToEndPosThenRemovesItself()
	{
		GUITextAnimator animator = Text<GUITextAnimator>();
		animator.EndPos = new Vector3(1, 2, 0);
		animator.Duration = 1;
		animator.gameObject.SetActive(true);
		Frames(3, 0.3f);
		// Three 0.3 steps are 0.9 of the Duration of 1, and (0.9, 1.8, 0) is EndPos times 0.9, a
		// straight line from the origin.
		Assert.Equal("(0.9, 1.8, 0.0)", animator.transform.position.ToString());
		// The fourth step reaches 1.2, past Duration. The position lands exactly on EndPos instead
		// of overshooting, and then the component is gone.
		Frames(1, 0.3f);
		Assert.Equal(animator.EndPos, animator.transform.position);
		Assert.Null(animator.GetComponent<GUITextAnimator>());
	}

	[Fact]
	public void TextFaderColoursThenRemovesItself()
	{
		GUITextFader fader = Text<GUITextFader>();
		fader.Characters = new[] {
			new GUITextFader.CharPair { character = "A", initColor = new Color32(255, 0, 0, 128), endColor = new Color32(255, 0, 0, 255) },
			new GUITextFader.CharPair { character = "B", initColor = new Color32(0, 0, 255, 255) } };
		fader.gameObject.SetActive(true);
		Frames(1, 2.5f);
		// At 2.5 each colour is halfway. A's alpha goes from 128 toward 255, giving 191, which is
		// BF. B has no endColor, so it heads to the default Color32 of all zeros, and its blue and
		// alpha of 255 halve to 127, which is 7F.
		Assert.Equal("<color=#FF0000BF>A</color><color=#00007F7F>B</color>", fader.guiText.text);
		Frames(1, 3);
		Assert.Null(fader.GetComponent<GUITextFader>());
	}

	[Fact]
	public void PresentationActivatesOnceFaderIsGone()
	{
		PresentationIsDoneTrigger trigger = Inactive<PresentationIsDoneTrigger>(typeof(GUITextAlphaFader));
		trigger.GetComponent<GUITextAlphaFader>().FadeTime = 1;
		trigger.Presentation = Inactive<PresentationManager>();
		trigger.Presentation.LevelName = "Pistas";
		trigger.Presentation.gameObject.SetActive(true);
		trigger.gameObject.SetActive(true);
		Frames(5, 0.25f);
		// Five quarter frames reach 1.25 with FadeTime 1, and the level has not loaded. On the
		// sixth, at 1.5, the level loads and the trigger's object is destroyed, which Unity's bool
		// conversion of the GameObject reports as false.
		Assert.Equal("", Application.loadedLevelName);
		Assert.True(trigger.gameObject);
		Frames(1, 0.25f);
		Assert.Equal("Pistas", Application.loadedLevelName);
		Assert.False(trigger.gameObject);
	}

	[Fact]
	public void PresentationActivatesWhenReleasedBeforeItsStart()
	{
		PresentationIsDoneTrigger trigger = Inactive<PresentationIsDoneTrigger>();
		trigger.Presentation = Inactive<PresentationManager>();
		trigger.Presentation.LevelName = "Pistas";
		// Here the trigger is activated before the presentation, the reverse of the order above,
		// and two frames still load the level.
		trigger.gameObject.SetActive(true);
		trigger.Presentation.gameObject.SetActive(true);
		Frames(2);
		Assert.Equal("Pistas", Application.loadedLevelName);
	}

	[Fact]
	public void ButtonShowsDownAndClicksOnReleaseInside()
	{
		Button button = Inactive<Button>();
		button.UpTexture = new Texture2D(1, 1);
		button.DownTexture = new Texture2D(1, 1);
		button.guiTexture.pixelInset = new Rect(10, 10, 100, 50);
		int clicks = 0;
		button.OnClick += () => clicks++;
		button.gameObject.SetActive(true);
		Mouse(20, 20, true);
		Assert.Same(button.DownTexture, button.guiTexture.texture);
		// Releasing at x 200, outside the 10..110 inset, restores UpTexture without a click. The
		// counter ends at 1 after the single Click inside.
		Mouse(200, 20, false);
		Assert.Same(button.UpTexture, button.guiTexture.texture);
		Click(20, 20);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void LinkOpensOnPressAndReleaseInside()
	{
		GUITextureLink link = Inactive<GUITextureLink>();
		link.TargetURL = "pistas.html";
		link.guiTexture.pixelInset = new Rect(0, 0, 100, 50);
		At(link.gameObject, 0.5f, 0.5f, 0).SetActive(true);
		// Position 0.5, 0.5 on the 1024 by 768 screen puts the inset at 512..612 by 384..434, so
		// 520, 390 lies inside it.
		Assert.Contains("OpenURL: pistas.html", Console(() => Click(520, 390)));
		// A press outside at 10, 10 followed by a release inside opens nothing, so the press and
		// the release both have to land on the link.
		Assert.Equal("", Console(() => { Mouse(10, 10, true); Mouse(520, 390, false); }));
	}

	[Fact]
	public void BackToMainMapNeedsItsColliderNearest()
	{
		// The blocker at z 5 spans x 0 to 2 and sits in front of the map's collider at z 10, which
		// spans x -2 to 2.
		At(new GameObject("Blocker"), 1, 0, 5).AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		BackToMainMap map = Inactive<BackToMainMap>(typeof(BoxCollider));
		map.GetComponent<BoxCollider>().size = new Vector3(4, 2, 1);
		map.GUICamera = new GameObject("GUICamera").AddComponent<Camera>();
		map.GUICamera.orthographic = true;
		At(map.gameObject, 0, 0, 10).SetActive(true);
		// At 588.8 the click meets the nearer blocker and level 0 stays. At 435.2, the mirror
		// point about the 512 centre, only the map is hit and level 1 loads.
		Click(588.8f, 384);
		Assert.Equal(0, Application.loadedLevel);
		Click(435.2f, 384);
		Assert.Equal(1, Application.loadedLevel);
	}

	// A 400 drop over 500; the camera 250 from the start, over ground at 200.
	GUIText Slope<T>(System.Action<T, GameObject, GameObject> set) where T : Component
	{
		GameObject start = At(new GameObject("Inicio"), 0, 400, 0), end = At(new GameObject("Final"), 0, 0, 300);
		At(new GameObject("Camera", typeof(Camera)), 0, 250, 200).tag = "MainCamera";
		// The ground box is centred at 150 with height 100, so its top is at 200, 50 below the
		// camera. The box is 10 wide, so a camera moved to x 100 has nothing under it.
		At(new GameObject("Ground"), 0, 150, 200).AddComponent<BoxCollider>().size = new Vector3(10, 100, 10);
		T display = Text<T>();
		set(display, start, end);
		display.gameObject.SetActive(true);
		Frames(1);
		return display.guiText;
	}

	[Fact]
	public void DistanceDisplayScalesDistance()
	{
		// The camera is 250 of the 500 from start to end, half the way. Half of distanciaTotal
		// 1200 shows as 0600 m, padded to four digits.
		Assert.Equal("0600 m", Slope<DistanceDisplay>((d, a, b) => { d.PositionInicial = a; d.PosicionFinal = b; d.distanciaTotal = 1200; }).text);
	}

	[Fact]
	public void HeightDisplayKeepsLastHeightWithNoGround()
	{
		GUIText text = Slope<HeightDisplay>((d, a, b) => { d.PosicionInicial = a; d.PosicionFinal = b; });
		Assert.Equal("2040 m", text.text);
		// With no ground below at x 100, the display keeps the last height instead of changing it.
		Camera.main.transform.position = new Vector3(100, 250, 200);
		Frames(1);
		Assert.Equal("2040 m", text.text);
	}

	[Fact]
	public void HeightDistDisplayShowsBoth()
	{
		Assert.Equal("<b>Distance:</b> 0600 m   <b>Height:</b> 2040 m",
			Slope<HeightDistDisplay>((d, a, b) => { d.PositionInicial = a; d.PosicionFinal = b; d.distanciaTotal = 1200; }).text);
	}

	[Fact]
	public void MouseCoordsShowMousePosition()
	{
		new GameObject("Coords").AddComponent<ShowMouseScreenCoords>();
		Input.mousePosition = new Vector3(12, 34, 0);
		Frames(1);
		Assert.Equal("Mouse Pos: (12.0, 34.0, 0.0)", GUI.drawn[0].text);
	}

	[Fact]
	public void HoverPlaysTweenForwardAndBack()
	{
		new GameObject("UICamera", typeof(Camera), typeof(UICamera));
		TweenPosition tween = new GameObject("Panel").AddComponent<TweenPosition>();
		tween.to = new Vector3(0, 10, 0);
		PanelHover tab = Inactive<PanelHover>(typeof(BoxCollider));
		tab.target = tween;
		At(tab.gameObject, 0, 0, 10).SetActive(true);
		// 512, 384 is the screen centre, over the tab at the origin. Sixty frames let the tween
		// finish forward, and moving the mouse to the corner plays it back to zero.
		Input.mousePosition = new Vector3(512, 384, 0);
		Frames(60);
		Assert.Equal(tween.to, tween.transform.localPosition);
		Input.mousePosition = Vector3.zero;
		Frames(60);
		Assert.Equal(Vector3.zero, tween.transform.localPosition);
	}

	[Theory]
	[InlineData(0.1f, 0)]
	[InlineData(0.3f, 1)]
	[InlineData(0.42f, 2)]
	[InlineData(0.7f, 3)]
	[InlineData(0.9f, 4)]
	[InlineData(0.95f, 5)]
	public void FooterColourFollowsSliderBand(float value, int index)
	{
		FooterBarColorManager footer = Inactive<FooterBarColorManager>(typeof(UISprite));
		footer.slider = new GameObject("Slider").AddComponent<UISlider>();
		footer.colores = new[] { Color.black, Color.red, Color.green, Color.blue, Color.magenta, Color.clear };
		footer.gameObject.SetActive(true);
		Frames(1);
		// The colour is checked straight after value is set, with no frame in between, so the
		// footer has to react to the slider change itself.
		footer.slider.value = value;
		Assert.Equal(footer.colores[index], footer.GetComponent<UISprite>().color);
	}
}
