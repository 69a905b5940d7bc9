/*
 * Exercises the main menu, level setup, asset loading and the touch and mouse controls by building
 * objects in code and driving clicks, touches and axes. Mat, Mesh, Finger and Bundle make
 * materials whose textures carry their names, renderers, touches, and empty bundle files beside a
 * temporary data folder. Names read back from textures later show which material or file a
 * component used. Po and Loader build configured POController and LoadTexture objects, and Touch
 * with Rotor wires rotation controls to one shared MobileTouchControl.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : Scene
{
	// Its main texture bears its name.
	static Material Mat(string n)
	{
		Material m = new Material(Shader.Find("Diffuse")) { name = n };
		m.mainTexture = new Texture2D(1, 1) { name = n };
		return m;
	}

	static MeshRenderer Mesh(params Material[] mats)
	{
		MeshRenderer r = new GameObject("Mesh").AddComponent<MeshRenderer>();
		r.sharedMaterials = mats;
		return r;
	}

	/// <summary>
	/// Touches lie on y 0, so only x varies, and the gap between two fingers is their x difference.
	/// </summary>
	static Touch Finger(float x, TouchPhase phase = TouchPhase.Moved) { return new Touch { position = new Vector2(x, 0), phase = phase }; }

	// dataPath/../AssetBundles/bundle, an empty file per texture.
	static string Bundle(string bundle, params string[] textures)
	{
		// Every call points dataPath at the same temporary folder, so bundles from several calls
		// sit side by side.
		Application.dataPath = Directory.CreateDirectory(Path.GetTempPath() + "MainMenuTests/Data").FullName;
		string dir = Directory.CreateDirectory(Application.dataPath + "/../AssetBundles/" + bundle).FullName;
		foreach (string t in textures) File.WriteAllText(Path.Combine(dir, t), "");
		return dir;
	}

	[Fact]
	public void MenuTogglesOverlaysSeasonsAndPlay()
	{
		Transform skier = Inactive("Esquiador", typeof(MoveCube)).transform;
		skier.position = new Vector3(5, 0, 5);
		skier.gameObject.SetActive(true);
		GameObject cam = Inactive("Camera", typeof(Camera), typeof(MouseOrbit), typeof(FollowCube));
		Behaviour orbit = cam.GetComponent<MouseOrbit>(), follow = cam.GetComponent<FollowCube>();
		((FollowCube)follow).target = skier;
		// Follow is switched off before activation so the camera starts in the orbit view.
		follow.enabled = false;
		cam.SetActive(true);
		MainGUI gui = Inactive("GUI", typeof(MainGUI)).GetComponent<MainGUI>();
		gui.myCamera = cam.camera;
		gui.esquiador = skier.gameObject;
		gui.EXT_Meshes = new[] { Mesh() };
		gui.INT_Meshes = new[] { Mesh() };
		gui.INT_Terrain = new GameObject("Terrain").AddComponent<Terrain>();
		gui.EXT_pista = Mesh();
		gui.EXT_remonte_1 = Mesh();
		gui.EXT_remonte_2 = Mesh();
		Material ext = Mat("EXT_mat01");
		gui.EXT_Mesh = Mesh(ext, Mat("EXT_mat02"));
		gui.summerMat = new[] { Mat("verano_02"), Mat("verano_01") };
		gui.mapaMat = new[] { Mat("mapa___01") };
		gui.gameObject.SetActive(true);
		// The flags in order are orbit, follow, exterior mesh, interior mesh and terrain. The menu
		// view and the play view set opposite patterns of them.
		Func<bool[]> play = () => new[] { orbit.enabled, follow.enabled, gui.EXT_Meshes[0].enabled, gui.INT_Meshes[0].enabled, gui.INT_Terrain.enabled };
		Frames(1);
		Assert.Equal(new[] { true, false, true, false, false }, play());
		Assert.False(gui.EXT_pista.enabled);
		Click(20, 743); // GUI y = 768 - mouse y
		Click(20, 718);
		// The clicks at GUI y 25 and 50 leave the slope and both lifts enabled.
		Assert.True(gui.EXT_pista.enabled && gui.EXT_remonte_1.enabled && gui.EXT_remonte_2.enabled);
		Click(185, 718);
		Material[] own = gui.EXT_Mesh.sharedMaterials;
		// The season click puts verano_02, the first entry of summerMat, on the second material.
		Assert.Equal("verano_02", own[1].mainTexture.name);
		Click(185, 693);
		Frames(1);
		Assert.Equal("mapa___01", own[0].mainTexture.name);
		// ext keeps its own texture while own[0] shows the map. So the mesh holds another material
		// in ext's place, and the swap leaves ext untouched.
		Assert.Equal("EXT_mat01", ext.mainTexture.name);
		Assert.Equal(new[] { false, false, true }, Array.ConvertAll(GUI.drawn, d => d.value)[3..6]);
		Input.SetAxis("Vertical", 1);
		Input.SetAxis("Horizontal", 1);
		Frames(10);
		// Ten frames with both axes at 1 turn the skier to 18 degrees, 1.8 per frame, and move it
		// forward along z.
		Assert.Equal(18, skier.eulerAngles.y, 3);
		Assert.True(skier.position.z > 5);
		// The click at GUI y 115 enters play: the skier returns to (5, 0, 5), follow replaces
		// orbit, interior and terrain replace exterior, and the shadow distance becomes 300. The
		// click at GUI y 25 restores the menu and 2000.
		Click(40, 653);
		Assert.Equal(new Vector3(5, 0, 5), skier.position);
		Assert.Equal(new[] { false, true, false, true, true }, play());
		Assert.Equal(300, QualitySettings.shadowDistance);
		Click(40, 743);
		Assert.Equal(new[] { true, false, true, false, false }, play());
		Assert.Equal(2000, QualitySettings.shadowDistance);
	}

	POController Po()
	{
		GameObject logo = new GameObject("LogoPrefab");
		// The logo's GUITexture sits on a child, which is read later through GetChild(0).
		new GameObject("LogoGVGUI", typeof(GUITexture)).transform.parent = logo.transform;
		POController po = Inactive("PO", typeof(POController)).GetComponent<POController>();
		po.Brujula = new GameObject("BrujulaPrefab");
		po.LogoBrireRel = logo;
		po.brujula = true;
		po.logosBrireRel = new[] { new Texture(), new Texture(), new Texture() };
		po.posicionInicial = new GameObject("Inicio").transform;
		po.posicionInicial.position = new Vector3(1, 2, 3);
		po.gameObject.SetActive(true);
		return po;
	}

	[Fact]
	public void KeepsWhatItMakesAcrossLevelsAndSwapsLogo()
	{
		POController po = Po();
		Frames(2);
		// Two frames load level 1, and objects made before the load are still found after it.
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Norte"));
		Assert.Equal(new Vector3(1, 2, 3), po.transform.position);
		Assert.Equal(4, po.GetZonaActiva());
		GameObject brujula = GameObject.Find("BrujulaConCamara");
		GUITexture logo = GameObject.Find("LogoBrireRel").transform.GetChild(0).guiTexture;
		Assert.Same(po.logosBrireRel[0], logo.texture);
		int changed = 0;
		po.LanguageChanged += () => changed++;
		// Languages are set 2, 1, 0. The logo follows the index each time and three events fire,
		// including one for 0, whose logo was already showing before the loop.
		for (int l = 2; l >= 0; l--)
		{
			po.SetLanguage((languages)l);
			Assert.Same(po.logosBrireRel[l], logo.texture);
		}
		Assert.Equal(3, changed);
		po.SetActiveBrujula(false);
		po.SetActiveLogoBrireRel(false);
		po.SetActiveDirectionalLight(false);
		Assert.False(brujula.activeSelf || logo.gameObject.activeInHierarchy);
	}

	[Fact]
	public void StartLoadingLoadsBothBundlesAsGiven()
	{
		POController po = Po();
		po.AssetBundleTexturaGlobal = Bundle("global");
		po.AssetBundleTexturasInvierno = "file://" + Bundle("invierno");
		int raised = 0;
		po.TexturaGlobalCargada += () => raised += 1;
		po.TexturasInviernoCargadas += () => raised += 10;
		po.StartLoading();
		Frames(1);
		Assert.Equal(11, raised);
		Assert.True(po.texturaGlobalCargada && po.texturasInviernoCargadas);
		Assert.NotNull(po.texturaGlobal.assetBundle);
		Assert.NotNull(po.texturasInvierno.assetBundle);
	}

	static LoadTexture Loader(params Material[] mats)
	{
		LoadTexture lt = Inactive("Carga", typeof(MeshRenderer), typeof(LoadTexture)).GetComponent<LoadTexture>();
		lt.renderer.sharedMaterials = mats;
		lt.assetBundle = "terreno";
		lt.textura = new[] { "color", "relieve" };
		return lt;
	}

	[Fact]
	public void LoadTextureAndLightMapSwitchLoadBundlesBesideTheDataFolder()
	{
		Bundle("terreno", "color", "relieve", "farmap-0", "farmap-1");
		Material a = Mat("a"), b = Mat("b"), s = Mat("s"), off = Mat("off");
		// list swaps its own materials array, mesh swaps its renderer's materials, and idle is
		// switched off through activo.
		LoadTexture list = Loader(), mesh = Loader(s, Mat("s2")), idle = Loader(off);
		list.materialSwitch = true;
		list.materials = new[] { a, b };
		idle.activo = false;
		LightmapSettings.lightmaps = new[] { new LightmapData(), new LightmapData() };
		LightmapSettings.lightmapsMode = LightmapsMode.Dual;
		LightMapSwitch ls = mesh.gameObject.AddComponent<LightMapSwitch>();
		ls.assetBundle = "terreno";
		ls.farmap = "farmap";
		foreach (LoadTexture lt in new[] { list, mesh, idle }) lt.gameObject.SetActive(true);
		Frames(1);
		// Both listed materials get color. The renderer's first material gets color as its main
		// texture and relieve as _BumpMap. idle's material keeps its own texture, named off.
		Assert.Equal(new[] { "color", "color", "color", "relieve", "off" },
			new[] { a.mainTexture.name, b.mainTexture.name, s.mainTexture.name, s.GetTexture("_BumpMap").name, off.mainTexture.name });
		Assert.Equal(LightmapsMode.Single, LightmapSettings.lightmapsMode);
		// The lightmaps drop to Single mode, and each far map is loaded as farmap followed by its
		// index.
		Assert.Equal(new[] { "farmap-0", "farmap-1" }, Array.ConvertAll(LightmapSettings.lightmaps, d => d.lightmapFar.name));
	}

	static MobileTouchControl Touch() { return new GameObject("Touch").AddComponent<MobileTouchControl>(); }

	static Transform Rotor(MobileTouchControl touch, float scale)
	{
		RotationControl rc = Inactive("Objeto", typeof(RotationControl)).GetComponent<RotationControl>();
		rc.mMobileControl = touch;
		rc.ScaleCorrection = true;
		rc.transform.localScale = Vector3.one * scale;
		rc.gameObject.SetActive(true);
		return rc.transform;
	}

	[Fact]
	public void DragsTurnAboutTheCameraAxes()
	{
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		MobileTouchControl touch = Touch();
		Transform one = Rotor(touch, 1), two = Rotor(touch, 2);
		Input.SetTouches(Finger(100, TouchPhase.Began));
		Frames(1);
		Input.SetTouches(Finger(110));
		Frames(1);
		Input.SetTouches(Finger(130));
		Frames(1);
		Input.SetTouches();
		Input.SetMouseButton(0, true);
		Frames(1);
		Input.mousePosition = new Vector3(0, 20, 0);
		Frames(1);
		// The touch drags 30 pixels in x and the mouse 20 in y. The scale-1 object turns -15 in
		// yaw and 10 in pitch, half a degree per pixel, and the scale-2 object turns half of that.
		Assert.Equal(Quaternion.Euler(10, 345, 0), one.rotation);
		Assert.Equal(Quaternion.Euler(5, 352.5f, 0), two.rotation);
	}

	[Fact]
	public void ScrollAndPinchScaleByOneStep()
	{
		ScaleControl sc = Inactive("Objeto", typeof(ScaleControl)).GetComponent<ScaleControl>();
		sc.mMobileControl = Touch();
		sc.gameObject.SetActive(true);
		Input.SetAxis("Mouse ScrollWheel", 0.3f);
		Input.SetTouches(Finger(0), Finger(100));
		Frames(1);
		Input.SetAxis("Mouse ScrollWheel", 0);
		Input.SetTouches(Finger(0), Finger(120));
		Frames(1);
		// Each frame scales by one step, 1.1 or 0.9, whatever the amount. Scrolling up and then
		// pinching from 100 to 120 give 1.1 × 1.1 = 1.21. Scrolling down and pinching from 120 to
		// 90 in the same frame give 1.21 × 0.9 × 0.9 = 0.9801.
		Assert.Equal(1.21f, sc.transform.localScale.x, 4);
		Input.SetAxis("Mouse ScrollWheel", -0.1f);
		Input.SetTouches(Finger(0), Finger(90));
		Frames(1);
		Assert.Equal(0.9801f, sc.transform.localScale.x, 4);
	}
}
