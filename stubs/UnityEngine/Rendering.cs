// Stand-in for the Unity engine: rendering kept as state. Renderers, materials and textures hold
// what the scripts set; textures keep their pixels (row 0 at the bottom, as Unity counts them) and
// read and write PNG through BigGustave; a camera has real perspective maths, and Render fills its
// target with the camera's background colour, as nothing is drawn.
using System;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine
{
	/// <summary>
	/// A Texture2D keeps one Color per pixel, row-major. LoadImage and EncodeToPNG flip rows, since
	/// PNG rows run from the top. Camera maps between screen, camera and world space through its
	/// transform, and GeometryUtility builds frustum planes from those mappings.
	/// </summary>
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8, ARGB4444, RGB24, RGBA32, ARGB32, RGB565, RGB = RGB24, ARGB = ARGB32 }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, whereas Unity gives null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_materials = new Material[0];
		bool m_instanced;

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
		}
		// Like Unity, the first read of material or materials gives this renderer its own copies.
		public Material material
		{
			get { Instance(); return sharedMaterial; }
			set { sharedMaterial = value; m_instanced = true; }
		}
		public Material[] materials
		{
			get { Instance(); return m_materials; }
			set { m_materials = value; m_instanced = true; }
		}
		void Instance()
		{
			if (m_instanced) return;
			m_instanced = true;
			m_materials = m_materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
		}
	}

	public class MeshRenderer : Renderer { }
	public class MeshFilter : Component { }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		internal Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// format and mipmap are ignored, and pixels are always held as full float Colors; Unity
		/// stores them in the given format.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Out-of-range coordinates are always clamped here, ignoring wrapMode; Unity repeats them
		/// when wrapMode is Repeat.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		/// <summary>
		/// Empty here, because reads come straight from the pixel array; Unity's Apply uploads the
		/// changes to the GPU.
		/// </summary>
		public void Apply() { }
		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			return true;
		}

		// Copies the rectangle of RenderTexture.active (y from the bottom) to (destX, destY) here.
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			RenderTexture rt = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y;
					// With no RenderTexture.active this copies black, where Unity reads from the
					// screen.
					Color c = rt != null && sx < rt.width && sy < rt.height && sx >= 0 && sy >= 0 ? rt.pixels[sy * rt.width + sx] : Color.black;
					SetPixel(destX + x, destY + y, c);
				}
		}

		/// <summary>
		/// Only PNG is decoded here, whereas Unity's LoadImage also accepts JPG. A failed decode
		/// returns before any field changes, so the texture stays as it was.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			Png png;
			try { png = Png.Open(data); }
			catch (Exception) { return false; }
			width = png.Width;
			height = png.Height;
			pixels = new Color[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Pixel p = png.GetPixel(x, height - 1 - y);
					pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			PngBuilder builder = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					builder.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, height - 1 - y);
				}
			using (var stream = new MemoryStream())
			{
				builder.Save(stream);
				return stream.ToArray();
			}
		}
		static byte Byte(float v) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255f); }
	}

	public class RenderTexture : Texture
	{
		internal Color[] pixels;
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture;
		public bool orthographic;
		public float orthographicSize = 5f;
		float m_aspect = -1;

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return m_aspect > 0 ? m_aspect : pixelWidth / pixelHeight; } set { m_aspect = value; } }

		public static Camera main
		{
			get
			{
				return PlayerLoop.GameObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public static Camera mainCamera { get { return main; } }

		public void Render()
		{
			if (targetTexture != null)
				for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = backgroundColor;
		}

		float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		// Half the view's height at depth z: orthographicSize for an orthographic camera.
		float HalfHeight(float z) { return orthographic ? orthographicSize : TanHalf * z; }

		// Camera space: x right, y up, z forward, at depth z from the camera.
		Vector3 ScreenToCamera(Vector3 p)
		{
			float nx = p.x / pixelWidth * 2f - 1f, ny = p.y / pixelHeight * 2f - 1f;
			return new Vector3(nx * HalfHeight(p.z) * aspect, ny * HalfHeight(p.z), p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * ScreenToCamera(position); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = local.z;
			return new Vector3((local.x / (HalfHeight(z) * aspect) + 1f) * 0.5f * pixelWidth, (local.y / HalfHeight(z) + 1f) * 0.5f * pixelHeight, z);
		}
	}

	public static class GeometryUtility
	{
		// The six planes of the camera's view, normals inward: left, right, bottom, top, near, far.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 pos = t.position;
			Vector3 Corner(float x, float y, float z) { return camera.ScreenToWorldPoint(new Vector3(x * camera.pixelWidth, y * camera.pixelHeight, z)); }
			float n = camera.nearClipPlane, f = camera.farClipPlane;
			Vector3 lb = Corner(0, 0, f), rb = Corner(1, 0, f), lt = Corner(0, 1, f), rt = Corner(1, 1, f);
			return new[]
			{
				new Plane(pos, lt, lb),
				new Plane(pos, rb, rt),
				new Plane(pos, lb, rb),
				new Plane(pos, rt, lt),
				new Plane(t.forward, pos + t.forward * n),
				new Plane(-t.forward, pos + t.forward * f),
			};
		}
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleEmitter : Component
	{
		public Vector3 localVelocity;
		public float minEmission, maxEmission;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}
}
