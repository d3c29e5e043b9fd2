// Stand-in for UnityEngine's rendering (not the real engine): Renderer, Material, textures, meshes, Camera, particles; nothing is drawn.
using System.Linq;
using Headless;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
	}

	/// <summary>Visible when enabled and its object is active; Engine sends OnBecameVisible / OnBecameInvisible when that changes.</summary>
	public class Renderer : Component
	{
		Material mat;
		internal bool shown;
		public bool enabled { get; set; } = true;
		public Material material { get => mat ??= new Material(); set => mat = value; }
		public Material sharedMaterial { get => material; set => material = value; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector2[] uv = new Vector2[0];
		public Vector3[] vertices = new Vector3[0];
	}

	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
		public Mesh sharedMesh { get => mesh; set => mesh = value; }
	}

	public class Camera : Behaviour
	{
		/// <summary>The Camera of the first active object tagged "MainCamera".</summary>
		public static Camera main => Engine.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color = Color.white;
	}

	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class QualitySettings
	{
		public static int antiAliasing, vSyncCount;
	}

	public static class Resources
	{
		/// <summary>A blank Texture2D of that name.</summary>
		public static Object Load(string path) => new Texture2D(1, 1) { name = path };
		public static void UnloadUnusedAssets() { }
	}
}
