// Stand-in for the Unity engine, not the engine: textures, materials, meshes, renderers, particles
// and lightmaps, kept as state a host can read; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, whose Shader.Find returns null when no
		/// shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Shader shader;
		/// <summary>
		/// A fixed 2000 whatever the shader, while Unity takes the default queue from the
		/// material's shader.
		/// </summary>
		public int renderQueue = 2000;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			name = source.name;
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}

		internal override Object CloneAsset() { return new Material(this); }
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		bool m_Instanced;

		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { sharedMaterials = new[] { value }; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = (Material[])value.Clone(); m_Instanced = false; }
		}

		// The first read gives this renderer its own copies of its materials, as in Unity.
		public Material material
		{
			get { return materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new[] { value }; m_Instanced = true; }
		}

		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					for (int i = 0; i < m_Materials.Length; i++)
					{
						if (m_Materials[i] == null) continue;
						Material copy = new Material(m_Materials[i]);
						copy.name = m_Materials[i].name + " (Instance)";
						m_Materials[i] = copy;
					}
					m_Instanced = true;
				}
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = (Material[])value.Clone(); m_Instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector2[] m_UV = new Vector2[0];
		Vector3[] m_Normals = new Vector3[0];
		int[] m_Triangles = new int[0];

		public Bounds bounds;

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = (Vector2[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
		public int vertexCount { get { return m_Vertices.Length; } }

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
			bounds = b;
		}

		/// <summary>
		/// An empty body: Unity uploads the data to the GPU and, with markNoLongerReadable, frees
		/// the CPU copy so the arrays can no longer be read; here the mesh stays readable.
		/// </summary>
		public void UploadMeshData(bool markNoLongerReadable) { }

		internal override Object CloneAsset()
		{
			Mesh m = new Mesh();
			m.vertices = m_Vertices;
			m.uv = m_UV;
			m.normals = m_Normals;
			m.triangles = m_Triangles;
			m.bounds = bounds;
			return m;
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_Mesh;
		bool m_Owned;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Owned = false; } }

		// The first read gives this filter its own copy of a shared mesh, as in Unity.
		public Mesh mesh
		{
			get
			{
				if (m_Mesh != null && !m_Owned)
				{
					m_Mesh = (Mesh)m_Mesh.CloneAsset();
					m_Owned = true;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; m_Owned = true; }
		}
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[0];

		public Color startColor { get; private set; }
		public Color endColor { get; private set; }
		public float startWidth { get; private set; }
		public float endWidth { get; private set; }

		public int positionCount { get { return m_Positions.Length; } }

		public void SetVertexCount(int count) { System.Array.Resize(ref m_Positions, count); }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public sealed class ParticleSystem : Component
	{
		Particle[] m_Particles = new Particle[0];

		public bool enableEmission = true;
		public float emissionRate = 10f;
		public float startSize = 1f;

		public struct Particle
		{
			public Vector3 position { get; set; }
			public float size { get; set; }
		}

		public int particleCount { get { return m_Particles.Length; } }

		public void SetParticles(Particle[] particles, int size)
		{
			m_Particles = new Particle[size];
			System.Array.Copy(particles, m_Particles, size);
		}

		public int GetParticles(Particle[] particles)
		{
			int n = System.Math.Min(particles.Length, m_Particles.Length);
			System.Array.Copy(m_Particles, particles, n);
			return n;
		}
	}

	public sealed class Terrain : Behaviour { }

	public static class QualitySettings
	{
		public static float shadowDistance = 150;
	}

	public enum LightmapsMode
	{
		Single = 0,
		Dual = 1,
		Directional = 2
	}

	public sealed class LightmapData
	{
		public Texture2D lightmapFar;
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
		public static LightmapsMode lightmapsMode;
	}
}
