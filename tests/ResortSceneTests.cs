/*
 * Tests for the resort scene scripts. Each test builds an inactive object holding one script, sets
 * its public fields, then activates it and steps frames of a fixed length, 0.02 s unless a test
 * passes another. It then checks transforms, renderers, animations, particles or console output.
 * The Scene base resets the engine before each test. The helpers here share the pole layout, the
 * looping clips and the terrain meshes among the tests.
 */
using System;
using System.Globalization;
using System.IO;
using CaldeVio;
using UnityEngine;
using Xunit;

public class ResortSceneTests : Scene
{
	/// <summary>
	/// Counts the MoveComplete and Begin messages delivered by name to its object, so tests can see
	/// which messages a script sent and how often.
	/// </summary>
	class Spy : MonoBehaviour
	{
		public int moveComplete, begin;
		void MoveComplete() { moveComplete++; }
		void Begin() { begin++; }
	}

	/// <summary>
	/// The script is added last, to an object that is still inactive, so its start-up code waits
	/// for Run and sees the fields the test set.
	/// </summary>
	static T Script<T>(params Type[] others) where T : Component
	{
		return Inactive(typeof(T).Name, others).AddComponent<T>();
	}

	static void Run(Component script)
	{
		// One frame after activation lets the script's start-up and first update run before the
		// test asserts anything.
		script.gameObject.SetActive(true);
		Frames(1);
	}

	static GameObject[] Poles()
	{
		// The first span climbs straight along +z, so its horizontal heading is (0,0,1). The
		// second span spans (15,10,20), so its horizontal heading is (15,0,20)/25 = (0.6,0,0.8).
		Vector3[] at = { Vector3.zero, new Vector3(0, 10, 20), new Vector3(15, 20, 40) };
		return Array.ConvertAll(at, p => { GameObject pole = new GameObject("Poste"); pole.transform.position = p; return pole; });
	}

	[Fact]
	public void SnowChairsHangTwoChairsASpanAndLoopThem()
	{
		GameObject[] poles = Poles();
		SnowChairs chairs = Script<SnowChairs>(typeof(Spy));
		chairs.m_targetPositions = poles;
		chairs.m_snowChair = new GameObject("Silla");
		chairs.m_chairOffsetX = 2;
		chairs.m_chairOffsetY = -3;
		chairs.m_cycleTime = 1;
		chairs.rotationZ = 15;
		Run(chairs);

		// Each span is expected to hang its outgoing chair on its start pole and its return chair
		// on its end pole, so the middle pole holds two chairs.
		Assert.Equal(new[] { 1, 2, 1 }, Array.ConvertAll(poles, p => p.transform.childCount));
		Transform[] silla = { poles[0].transform.GetChild(0), poles[1].transform.GetChild(0), poles[1].transform.GetChild(1), poles[2].transform.GetChild(0) };
		Vector3 up = new Vector3(2, -3, 0), back = new Vector3(-2, -3, 0);
		// Outgoing chairs face along their span's horizontal heading and return chairs face the
		// opposite way.
		Vector3[] facing = { Vector3.forward, Vector3.back, new Vector3(0.6f, 0, 0.8f), new Vector3(-0.6f, 0, -0.8f) };
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i % 2 == 0 ? up : back, silla[i].localPosition);
			Assert.Equal(facing[i], silla[i].forward);
			Assert.Equal(15f, silla[i].localEulerAngles.z, 3);
		}

		// Half a cycle, then half of the next one.
		foreach (int frames in new[] { 2, 4 })
		{
			// 2 frames of 0.25 s give 0.5 s, half of the 1 s cycle. 4 more frames bring the total
			// to 1.5 s, again halfway through a span, so each chair sits at its span's midpoint
			// plus its offset.
			Frames(frames, 0.25f);
			for (int i = 0; i < 2; i++)
			{
				Vector3 middle = (poles[i].transform.position + poles[i + 1].transform.position) / 2;
				Assert.Equal(middle + up, silla[2 * i].position);
				Assert.Equal(middle + back, silla[2 * i + 1].position);
			}
		}
		Assert.Equal(4, chairs.GetComponent<Spy>().moveComplete);
	}

	[Fact]
	public void SnowChairCablesRunOutOnPlusXBackOnMinusX()
	{
		GameObject[] poles = Poles();
		SnowChairCables cables = Script<SnowChairCables>();
		cables.positions = poles;
		cables.chairOffsetX = 2;
		cables.chairOffsetY = 3;
		cables.m_cableWidth = 0.5f;
		Run(cables);

		LineRenderer line = cables.GetComponent<LineRenderer>();
		// Six points: the three poles going out, then the same poles in reverse coming back. For
		// example, point 5 is pole 0 at offset (-2,3,0).
		Assert.Equal(6, line.positionCount);
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(poles[i].transform.position + new Vector3(2, 3, 0), line.GetPosition(i));
			Assert.Equal(poles[i].transform.position + new Vector3(-2, 3, 0), line.GetPosition(5 - i));
		}
		Assert.True(line.startColor == Color.black && line.endColor == Color.black);
		Assert.True(line.startWidth == 0.5f && line.endWidth == 0.5f);
	}

	static T Animated<T>(params string[] clips) where T : MonoBehaviour
	{
		T script = Script<T>(typeof(Animation));
		foreach (string clip in clips)
			script.animation.AddClip(new AnimationClip { name = clip, length = 2, wrapMode = WrapMode.Loop }, clip);
		return script;
	}

	[Fact]
	public void AnimationEventReceiverPlaysCabinasUpAndLogsOnItsEvent()
	{
		AnimationEventReceiver receiver = Animated<AnimationEventReceiver>("CabinasUp");
		receiver.animation.GetClip("CabinasUp").AddEvent(new AnimationEvent { time = 1, functionName = "OnAnimationEvent" });
		receiver.time = 0.5f;
		receiver.transform.position = new Vector3(1, 2, 3);
		// An empty array, so the event handler has positions to read but none to iterate.
		receiver.posiciones = new Transform[0];

		// Run's frame plus 19 more gives 20 × 0.02 = 0.4 s, taking the clip from 0.5 s to 0.9 s,
		// still short of the event at 1 s. The 6 later frames carry it past 1 s.
		string log = Console(() => { Run(receiver); Frames(19); });
		Assert.DoesNotContain("Animation event", log);
		Assert.DoesNotContain("Exception", log);
		Assert.Equal(0.9f, receiver.animation["CabinasUp"].time, 3);
		Assert.Contains("Animation event received. \nPosition = (1.0, 2.0, 3.0)", Console(() => Frames(6)));
	}

	[Fact]
	public void InitAnimationPlaysItsClipFromItsTime()
	{
		InitAnimation init = Animated<InitAnimation>("Subida");
		init.animClip = init.animation.GetClip("Subida");
		init.time = 0.5f;
		Run(init);
		// Run's frame plus 9 gives 10 × 0.02 = 0.2 s, so the clip starts at 0.5 s and reaches 0.7
		// s.
		Frames(9);

		Assert.Same(init.animClip, init.animation.clip);
		Assert.Equal(0.7f, init.animation["Subida"].time, 3);
	}

	[Theory]
	[InlineData(2f, 74, 126)]
	[InlineData(0f, 24, 26)]
	public void EspectadorCrossFadesToARandomAnimationEveryRandomTime(float randomTime, int quiet, int playing)
	{
		Espectador espectador = Animated<Espectador>("Aplaude", "Salta");
		espectador.RandomAnimations = new[] { "Aplaude", "Salta" };
		espectador.RandomTime = randomTime;
		Run(espectador);
		// With Run's frame, the clip must still be idle after quiet frames and playing after
		// playing frames. With RandomTime 2 that window is 1.48 s to 2.52 s, and with 0 it is 0.48
		// s to 0.52 s.
		Frames(quiet - 1);
		Assert.False(espectador.animation.isPlaying);
		Frames(playing - quiet);
		Assert.True(espectador.animation.isPlaying);

		int aplaude = 0;
		for (int i = 0; i < 3000; i++, Engine.Frame())
			if (espectador.animation.IsPlaying("Aplaude")) aplaude++;
		// Over 3000 frames both clips must come up at least once, so Aplaude plays on some frames
		// but not on all.
		Assert.InRange(aplaude, 1, 2999);
	}

	[Fact]
	public void Billboard2FacesAwayFromTheCameraOnceASecond()
	{
		GameObject cam = new GameObject("Camara", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(3, 5, 4);
		Billboard2 tree = Script<Billboard2>();
		Run(tree);
		// The camera lies along (3,0,4) from the origin, so facing away on the ground plane is
		// -(0.6,0,0.8).
		Vector3 away = new Vector3(-0.6f, 0, -0.8f);
		Assert.Equal(away, tree.transform.forward);

		cam.transform.position = new Vector3(-4, 1, 0);
		// After 0.82 s the tree still keeps its first heading. After 1.04 s it has turned away
		// from the camera's new spot at -x, which means facing +x.
		Frames(40);
		Assert.Equal(away, tree.transform.forward);
		Frames(11);
		Assert.Equal(Vector3.right, tree.transform.forward);
	}

	static ParticleSystem Trees(string file)
	{
		ParticleTrees trees = Script<ParticleTrees>(typeof(ParticleSystem));
		trees.positionsFile = file;
		Run(trees);
		return trees.particleSystem;
	}

	[Fact]
	public void ParticleTreesSetsATreeALineRaisedByHalfItsSize()
	{
		string file = Path.GetTempFileName();
		// The third line has only two numbers and yields no tree. Runs of spaces and a tab also
		// separate values.
		File.WriteAllText(file, "1  2 3\n4,5\t6 7,25\n8 9\n");
		ParticleSystem.Particle[] trees = new ParticleSystem.Particle[3];
		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)culture.Clone();
		// A decimal-comma locale, where a dot groups thousands, reads the same file.
		comma.NumberFormat.NumberDecimalSeparator = ",";
		// The group separator moves to a dot so it differs from the new decimal comma.
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		try { Assert.Equal(2, Trees(file).GetParticles(trees)); }
		finally { CultureInfo.CurrentCulture = culture; }
		File.Delete(file);
		// Each tree has size 1 and is raised by half that, so y = 2 becomes 2.5 and y = 6 becomes
		// 6.5.
		Assert.Equal(new Vector3(1, 2.5f, 3), trees[0].position);
		Assert.Equal(new Vector3(4.5f, 6.5f, 7.25f), trees[1].position);
		Assert.Equal(1f, trees[1].size);
	}

	[Fact]
	public void ParticleTreesWithoutItsFileLogsItAndSetsNoTrees()
	{
		ParticleSystem trees = null;
		// The particle system is captured inside the lambda so its count can be checked after the
		// log.
		Assert.Contains("Archivo de posiciones no encontrado.", Console(() => trees = Trees("no_existe.txt")));
		Assert.Equal(0, trees.particleCount);
	}

	[Theory]
	[InlineData(4, 0.25f)]
	[InlineData(1, 1f)]
	public void AdjustQuadUVsSpansTheFirstFrameOfAQuad(int frameCount, float u)
	{
		// The quad's u values are 0 or x. With 4 frames, the right edge shrinks from 1 to 1/4 so
		// the quad shows only the first frame, and with 1 frame it is unchanged.
		Func<float, Vector2[]> uv = x => new[] { new Vector2(0, 0), new Vector2(x, 1), new Vector2(x, 0), new Vector2(0, 1) };
		Mesh quad = new Mesh { uv = uv(1) };
		AdjustQuadUVs adjust = Script<AdjustQuadUVs>(typeof(MeshFilter));
		adjust.GetComponent<MeshFilter>().sharedMesh = quad;
		adjust.FrameCount = frameCount;
		Run(adjust);
		Assert.Equal(uv(u), quad.uv);
	}

	[Fact]
	public void AsymmetricFrustumShiftsTheProjectionCentre()
	{
		AsymmetricFrustum frustum = Script<AsymmetricFrustum>(typeof(Camera));
		frustum.HorizontalAsymmetry = 0.3f;
		frustum.VerticalAsymmetry = -0.2f;
		Run(frustum);
		Matrix4x4 m = frustum.camera.projectionMatrix;
		// The asymmetries land in the third column of the projection. The -1 in the bottom row
		// confirms the camera's matrix stays a perspective projection.
		Assert.Equal(new[] { 0.3f, -0.2f, -1f }, new[] { m[0, 2], m[1, 2], m[3, 2] });
	}

	[Fact]
	public void ReorderQueueSetsTheQueueOfItsOwnMaterialOnly()
	{
		Material shared = new Material(Shader.Find("Diffuse"));
		ReorderQueue reorder = Script<ReorderQueue>(typeof(MeshRenderer));
		reorder.renderer.sharedMaterial = shared;
		reorder.Order = 3100;
		Run(reorder);
		// Reading renderer.material gives the renderer its own material instance, so the shared
		// material keeps the Diffuse queue of 2000.
		Assert.Equal(3100, reorder.renderer.material.renderQueue);
		Assert.Equal(2000, shared.renderQueue);
	}

	[Fact]
	public void DebugColliderLogsAndIsDestroyedOnACollision()
	{
		DebugCollider cube = Script<DebugCollider>(typeof(BoxCollider));
		Run(cube);
		Collision hit = new Collision(new GameObject("Suelo", typeof(BoxCollider)).collider);
		Assert.Contains("Cubo colisiona!!", Console(() => cube.SendMessage("OnCollisionEnter", hit)));
		// Destruction takes effect at the end of a frame. Unity's overloaded == then reports the
		// destroyed object as null.
		Frames(1);
		Assert.True(cube.gameObject == null);
	}

	static GameObject Terreno(int vertices)
	{
		GameObject go = new GameObject("Terreno", typeof(MeshRenderer), typeof(MeshFilter));
		go.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[vertices] };
		return go;
	}

	[Fact]
	public void TriangleCountShowsTheActiveTerrainsVertices()
	{
		TriangleCount count = Script<TriangleCount>(typeof(GUIText));
		count.terreno1 = Terreno(4);
		count.terreno2 = Terreno(9);
		Run(count);
		Assert.Equal("Vertex Count = 4", count.guiText.text);
		count.terreno1.SetActive(false);
		Frames(1);
		// Disabling the first terrain makes the count switch to the second terrain's 9 vertices.
		Assert.Equal("Vertex Count = 9", count.guiText.text);
	}

	[Fact]
	public void FollowCubeStandsHeightAboveTheTarget()
	{
		GameObject cube = new GameObject("Cubo");
		cube.transform.rotation = Quaternion.Euler(0, 90, 0);
		FollowCube follow = Script<FollowCube>();
		follow.target = cube.transform;
		Run(follow);
		cube.transform.position = new Vector3(1, 2, 3);
		Frames(1);
		// The follower is expected 1.8 above the target with no sideways offset, even though the
		// target is turned 90 degrees.
		Assert.Equal(new Vector3(1, 3.8f, 3), follow.transform.position);
		Assert.True(follow.transform.rotation == cube.transform.rotation);
	}

	[Fact]
	public void LayerControlSetsAndResetsTheLayers()
	{
		LayerControl control = Script<LayerControl>();
		GameObject[] zonas = new GameObject[6];
		// The six zone fields are found by their names zona1 to zona6 through reflection.
		for (int i = 0; i < 6; i++) control.GetType().GetField("zona" + (i + 1)).SetValue(control, zonas[i] = new GameObject("Zona"));
		control.DefaultLayer = 8;
		Run(control);

		control.SetLayer(9);
		Assert.All(zonas, z => Assert.Equal(9, z.layer));
		Assert.Equal(9, control.gameObject.layer);
		control.ResetLayer();
		Assert.All(zonas, z => Assert.Equal(8, z.layer));
		// ResetLayer returns the zones to DefaultLayer but puts the script's own object on layer
		// 0.
		Assert.Equal(0, control.gameObject.layer);
	}

	[Fact]
	public void LeftMenuActivateBroadcastsBegin()
	{
		LeftMenu menu = Script<LeftMenu>(typeof(Spy));
		GameObject button = new GameObject("Boton", typeof(Spy)), other = new GameObject("Otro", typeof(Spy));
		button.transform.parent = menu.transform;
		Run(menu);
		menu.Activate();
		// Begin reaches the menu and its child button but not an unrelated object.
		Assert.Equal(new[] { 1, 1, 0 }, Array.ConvertAll(new[] { menu.gameObject, button, other }, g => g.GetComponent<Spy>().begin));
	}
}
