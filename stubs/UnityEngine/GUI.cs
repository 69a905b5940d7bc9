// Stand-in for the Unity engine, not the engine: GUIText, GUITexture and the immediate-mode GUI,
// which records what the last OnGUI pass drew; WWW and AssetBundle on local paths.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class GUIElement : Behaviour { }

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIStyle
	{
		public float fixedWidth;
		public float fixedHeight;
		public int fontSize;
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		// One control as drawn by the last OnGUI pass.
		public struct Drawn
		{
			public string control;
			public Rect position;
			public string text;
			public bool value;
		}

		internal static List<Drawn> s_Drawn = new List<Drawn>();
		static GUISkin s_DefaultSkin = new GUISkin();

		public static GUISkin skin { get; set; }
		public static Drawn[] drawn { get { return s_Drawn.ToArray(); } }

		internal static void Reset()
		{
			s_Drawn.Clear();
			s_DefaultSkin = new GUISkin();
			skin = s_DefaultSkin;
		}

		static GUI() { Reset(); }

		// Clicked when the left button is released this frame over the rect; GUI y runs down.
		static bool Clicked(Rect position)
		{
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		static void Record(string control, Rect position, string text, bool value)
		{
			s_Drawn.Add(new Drawn { control = control, position = position, text = text, value = value });
		}

		public static void Box(Rect position, string text) { Record("Box", position, text, false); }

		public static bool Button(Rect position, string text)
		{
			Record("Button", position, text, false);
			return Clicked(position);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			if (Clicked(position)) value = !value;
			Record("Toggle", position, text, value);
			return value;
		}

		public static string TextArea(Rect position, string text)
		{
			Record("TextArea", position, text, false);
			return text;
		}
	}

	public sealed class AssetBundle : Object
	{
		string m_Folder;

		internal AssetBundle(string folder) { m_Folder = folder; }

		// A Texture2D of that name when the folder holds a file of that base name.
		public Object Load(string name)
		{
			foreach (string file in Directory.GetFiles(m_Folder))
				if (Path.GetFileNameWithoutExtension(file) == name) return new Texture2D(0, 0) { name = name };
			return null;
		}
	}

	// Reads a local path or file:// URL at once; no network.
	public sealed class WWW
	{
		public bool isDone { get { return true; } }
		public AssetBundle assetBundle { get; private set; }

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			if (Directory.Exists(path)) assetBundle = new AssetBundle(path);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}
}
