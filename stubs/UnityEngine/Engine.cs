// Stand-in for the Unity engine, not the engine: the player loop a host drives with Engine.Frame,
// object activation, destruction, cloning and script messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<Object> s_DestroyQueue = new List<Object>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		// One frame of the player loop.
		public static void Frame(float deltaTime = 0.02f)
		{
			// Both deltas take the frame's time, and FixedUpdate runs exactly once per frame
			// below, while Unity runs FixedUpdate on its own fixed timestep, zero or more times
			// per frame.
			Time.deltaTime = deltaTime;
			Time.fixedDeltaTime = deltaTime;
			Time.time += deltaTime;

			foreach (MonoBehaviour b in Running())
			{
				if (b.m_Started || !Live(b)) continue;
				b.m_Started = true;
				MethodInfo start = FindMethod(b.GetType(), "Start");
				object r = Invoke(b, start, null);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			Call("FixedUpdate");
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				// A Rigidbody only moves by its velocity here, with no gravity, forces or
				// collisions, unlike Unity's physics step.
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null && go.activeInHierarchy)
					go.transform.position += body.velocity * deltaTime;
			}
			Call("Update");
			foreach (MonoBehaviour b in Running())
			{
				foreach (Coroutine c in b.m_Coroutines.ToArray())
					if (!b.m_Destroyed && b.gameObject.activeInHierarchy && c.Ready) c.Step();
				b.m_Coroutines.RemoveAll(c => c.m_Done);
			}
			foreach (Object a in Object.FindObjectsOfType(typeof(Animation)))
				if (((Animation)a).enabled) ((Animation)a).Advance(deltaTime);
			Call("LateUpdate");
			// OnGUI is called once per frame here, after the drawn list is cleared, while Unity
			// calls it at least once for each GUI event, such as layout and repaint.
			GUI.s_Drawn.Clear();
			Call("OnGUI");

			Object[] queue = s_DestroyQueue.ToArray();
			s_DestroyQueue.Clear();
			foreach (Object o in queue) DestroyNow(o);
			Application.ActivateLevel();
			Input.EndFrame();
		}

		// Empties the scene and restores every default.
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_All.ToArray()) go.m_Destroyed = true;
			GameObject.s_All.Clear();
			s_DestroyQueue.Clear();
			Time.Reset();
			Input.Reset();
			Screen.SetResolution(1024, 768, false);
			Application.Reset();
			GUI.Reset();
			QualitySettings.shadowDistance = 150;
			LightmapSettings.lightmaps = new LightmapData[0];
			LightmapSettings.lightmapsMode = LightmapsMode.Single;
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.s_All.ToArray())
				if (!go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in Running())
				if (b.m_Started && Live(b)) Invoke(b, FindMethod(b.GetType(), message), null);
		}

		// Exceptions in scripts are logged and the loop goes on, as in Unity.
		static object Invoke(Component target, MethodInfo m, object value)
		{
			if (m == null) return null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) return m.Invoke(target, null);
				AnimationEvent e = value as AnimationEvent;
				if (e != null && ps[0].ParameterType != typeof(AnimationEvent))
				{
					Type t = ps[0].ParameterType;
					value = t == typeof(float) ? e.floatParameter : t == typeof(int) ? e.intParameter
						: t == typeof(string) ? (object)e.stringParameter : e.objectReferenceParameter;
				}
				return m.Invoke(target, new[] { value });
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogError(ex.InnerException);
				return null;
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
			s_Methods[key] = found;
			return found;
		}

		internal static void InvokeMessage(Component target, string name, object value)
		{
			Invoke(target, FindMethod(target.GetType(), name), value);
		}

		// Awake, then OnEnable, for a component of an object that is active.
		internal static void Awaken(Component c)
		{
			Behaviour b = c as Behaviour;
			if (!(b is MonoBehaviour) || b.m_Destroyed) return;
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				InvokeMessage(b, "Awake", null);
			}
			if (b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) InvokeMessage(b, "OnEnable", null);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				b.StopAllCoroutines();
				if (b.m_Awoken && b.enabled) InvokeMessage(b, "OnDisable", null);
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.m_Destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				// Scripts go first, so their OnDestroy still finds the object's other components.
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour) DestroyComponent(c, active);
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is Transform) continue;
					DestroyComponent(c, active);
				}
				go.transform.m_Destroyed = true;
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				go.m_Destroyed = true;
				GameObject.s_All.Remove(go);
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				if (comp is Transform) return;
				DestroyComponent(comp, comp.gameObject.activeInHierarchy);
				return;
			}
			o.m_Destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.m_Awoken)
			{
				if (active && b.enabled) InvokeMessage(b, "OnDisable", null);
				InvokeMessage(b, "OnDestroy", null);
				b.StopAllCoroutines();
			}
			c.m_Destroyed = true;
			c.gameObject.m_Components.Remove(c);
		}

		// Instantiate: a deep copy of a GameObject's hierarchy and components, with references
		// inside the copied hierarchy pointed at the copies.
		internal static Object Clone(Object original)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component) Remap((Component)o, map);
			clone.m_ActiveSelf = source.m_ActiveSelf;
			if (clone.activeInHierarchy) Activate(clone);
			return go != null ? clone : map[comp];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.m_ActiveSelf = false;
			clone.tag = source.tag;
			clone.layer = source.layer;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(clone.transform);
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = clone;
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					bool engine = t.Assembly == typeof(Engine).Assembly;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsNotSerialized || (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
						if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
						f.SetValue(copy, CopyValue(f.GetValue(c)));
					}
				}
				clone.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform)
			{
				GameObject childClone = CloneTree(child.gameObject, clone.transform, map);
				childClone.m_ActiveSelf = child.gameObject.m_ActiveSelf;
			}
			return clone;
		}

		static object CopyValue(object v)
		{
			if (v == null || v is Object || v is string || v.GetType().IsValueType) return v;
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(a.GetValue(i)), i);
				return copy;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) copy.Add(CopyValue(e));
				return copy;
			}
			if (v is IDictionary && v.GetType().IsGenericType)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in (IDictionary)v) copy.Add(e.Key, CopyValue(e.Value));
				return copy;
			}
			if (v.GetType().IsSerializable && v.GetType().Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(v.GetType(), true);
				foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(v)));
				return copy;
			}
			return v;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					Object o = v as Object;
					Object to;
					if ((object)o != null && map.TryGetValue(o, out to)) f.SetValue(c, to);
					Object[] arr = v as Object[];
					if (arr != null)
						for (int i = 0; i < arr.Length; i++)
							if ((object)arr[i] != null && map.TryGetValue(arr[i], out to)) arr.SetValue(to, i);
				}
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime { get; internal set; }

		internal static void Reset()
		{
			deltaTime = 0;
			time = 0;
			fixedDeltaTime = 0.02f;
		}

		static Time() { Reset(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		/// <summary>
		/// The DrawRay and DrawLine overloads do nothing in this stub, unlike Unity, which draws
		/// the lines in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		Android = 11
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		/// <summary>
		/// The size changes at once and fullscreen is ignored here, while Unity applies a
		/// resolution switch when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		static Screen() { SetResolution(1024, 768, false); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static string dataPath { get; set; }
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }

		static AsyncOperation s_Pending;
		static int s_PendingLevel;
		static string s_PendingName;

		internal static void Reset()
		{
			platform = RuntimePlatform.WindowsPlayer;
			// dataPath is the process's current directory here, not the game's data folder that
			// Unity reports.
			dataPath = System.IO.Directory.GetCurrentDirectory().TrimEnd('/');
			loadedLevel = 0;
			loadedLevelName = "";
			s_Pending = null;
		}

		static Application() { Reset(); }

		// The level activates at the end of the frame.
		public static void LoadLevel(int index) { Queue(index, "").allowSceneActivation = true; }
		public static void LoadLevel(string name) { Queue(-1, name).allowSceneActivation = true; }
		public static AsyncOperation LoadLevelAsync(int index) { return Queue(index, ""); }
		public static AsyncOperation LoadLevelAsync(string name) { return Queue(-1, name); }

		static AsyncOperation Queue(int index, string name)
		{
			s_Pending = new AsyncOperation();
			s_Pending.allowSceneActivation = true;
			s_PendingLevel = index;
			s_PendingName = name;
			return s_Pending;
		}

		// Every root object not kept by DontDestroyOnLoad is destroyed.
		internal static void ActivateLevel()
		{
			if (s_Pending == null || !s_Pending.allowSceneActivation) return;
			AsyncOperation op = s_Pending;
			s_Pending = null;
			foreach (GameObject go in GameObject.s_All.ToArray())
				if (go.transform.parent == null && !go.m_DontDestroyOnLoad) Engine.DestroyNow(go);
			// No objects of the new level are created in this stub: activation only destroys the
			// old root objects and sets loadedLevel and loadedLevelName, so a load by name leaves
			// loadedLevel at -1, while Unity loads the level's scene.
			loadedLevel = s_PendingLevel;
			loadedLevelName = s_PendingName;
			op.isDone = true;
		}

		/// <summary>
		/// OpenURL only prints the address to standard output here, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}

	// Input is set by the host; the Down and Up edges last for the one frame they happened in.
	public static class Input
	{
		static bool[] s_Buttons = new bool[3];
		static bool[] s_ButtonsDown = new bool[3];
		static bool[] s_ButtonsUp = new bool[3];
		static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
		static Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get; set; }

		public static void SetMouseButton(int button, bool down)
		{
			if (s_Buttons[button] == down) return;
			s_Buttons[button] = down;
			if (down) s_ButtonsDown[button] = true;
			else s_ButtonsUp[button] = true;
		}
		public static bool GetMouseButton(int button) { return s_Buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return s_ButtonsDown[button]; }
		public static bool GetMouseButtonUp(int button) { return s_ButtonsUp[button]; }

		public static void SetKey(KeyCode key, bool down)
		{
			if (s_Keys.Contains(key) == down) return;
			if (down) s_Keys.Add(key);
			else { s_Keys.Remove(key); s_KeysUp.Add(key); }
		}
		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }

		public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }
		public static float GetAxis(string axisName)
		{
			// An axis the host never set reads 0, and a set value comes back unsmoothed, while
			// Unity throws for an axis that is not defined and smooths keyboard axes by their
			// gravity and sensitivity.
			float v;
			return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static void SetTouches(params Touch[] touches) { s_Touches = touches; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }

		internal static void EndFrame()
		{
			s_ButtonsDown = new bool[3];
			s_ButtonsUp = new bool[3];
			s_KeysUp.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			s_Buttons = new bool[3];
			s_Keys.Clear();
			s_Axes.Clear();
			s_Touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}
