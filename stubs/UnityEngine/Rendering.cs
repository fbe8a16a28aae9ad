// Stand-in for what Unity draws with (Renderer, MeshRenderer, SpriteRenderer, MeshFilter, Mesh,
// Material, Texture2D, Sprite, ParticleSystem, Gizmos) and for the orthographic Camera and
// Screen: not Unity. Nothing is drawn; a renderer shown or hidden is written to the trace, and the
// camera maps screen points to world points.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name yields a new Shader in this stub; Unity returns null when no shader of that
		/// name exists.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public struct LayerMask
	{
		/// <summary>Unity's built-in layer names; the project's own layers are not set here.</summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		static readonly global::System.Collections.Generic.Dictionary<int, string> user = new global::System.Collections.Generic.Dictionary<int, string>();

		/// <summary>Stand-in only: names a user layer (8..31), as the project's layer settings do.</summary>
		public static void SetName(int layer, string name) => user[layer] = name;

		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : user.TryGetValue(layer, out string name) ? name : string.Empty;

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < 32; i++) if (!string.IsNullOrEmpty(layerName) && LayerToName(i) == layerName) return i;
			return -1;
		}
	}

	public class Material : Object
	{
		readonly global::System.Collections.Generic.Dictionary<string, float> floats = new global::System.Collections.Generic.Dictionary<string, float>();
		public Shader shader { get; set; }
		/// <summary>
		/// True only for names already given to SetFloat in this stub; Unity answers from the
		/// properties that the shader declares.
		/// </summary>
		public bool HasProperty(string property) => floats.ContainsKey(property);
		public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0f;
		public void SetFloat(string property, float value) => floats[property] = value;
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Material() { }
		/// <summary>
		/// Copies only the name, colour and main texture, so the shader and floats are left out;
		/// Unity's copy constructor copies the whole material.
		/// </summary>
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		bool enabledValue = true;

		/// <summary>Stand-in only: the drawn area in the object's own space (centre and size), for bounds.</summary>
		internal Rect localRect = new Rect(0f, 0f, 0f, 0f);

		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				Trace.Write((value ? "show " : "hide ") + Trace.Path(this));
			}
		}

		public bool isVisible => enabledValue && gameObject.activeInHierarchy;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material material { get; set; } = new Material();
		/// <summary>
		/// Both properties share one Material here; Unity's material getter gives the renderer its
		/// own copy of the shared material.
		/// </summary>
		public Material sharedMaterial { get => material; set => material = value; }

		public Bounds bounds
		{
			get
			{
				Rect r = localRect;
				var b = new Bounds(transform.TransformPoint(new Vector3(r.x, r.y)), Vector3.zero);
				b.Encapsulate(transform.TransformPoint(new Vector3(r.xMax, r.yMax)));
				b.Encapsulate(transform.TransformPoint(new Vector3(r.x, r.yMax)));
				b.Encapsulate(transform.TransformPoint(new Vector3(r.xMax, r.y)));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>
		/// Returns the shared mesh itself; Unity's mesh getter gives the filter its own copy.
		/// </summary>
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			Resize(width, height);
		}

		internal void Resize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
		}

		public Color GetPixel(int x, int y) => pixels[y * width + x];
		public Color[] GetPixels() => (Color[])pixels.Clone();
		public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
		public void Apply() { }

		/// <summary>Reads the image's size from a PNG file's header; the pixels stay blank.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only bytes 1 to 3 are checked, so JPG data returns false here, though Unity decodes
			// JPG as well as PNG.
			if (data == null || data.Length < 24 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G') return false;
			Resize(BigEndian(data, 16), BigEndian(data, 20));
			return true;
		}

		static int BigEndian(byte[] d, int i) => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class SpriteRenderer : Renderer
	{
		Sprite spriteValue;

		public Color color { get; set; } = Color.white;

		public Sprite sprite
		{
			get => spriteValue;
			set
			{
				spriteValue = value;
				if (value == null) return;
				float w = value.rect.width / value.pixelsPerUnit, h = value.rect.height / value.pixelsPerUnit;
				localRect = new Rect(-w * value.pivot.x, -h * value.pivot.y, w, h);
			}
		}
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get => system.emitting; set => system.emitting = value; }
			public MinMaxCurve rateOverTime { get => system.rate; set => system.rate = value; }
		}

		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
			public float constantMax { get => constant; set => constant = value; }
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
		}

		internal bool emitting = true;
		internal MinMaxCurve rate = 10f;

		public EmissionModule emission => new EmissionModule { system = this };
		public bool isPlaying => playing;

		public void Play()
		{
			if (playing) return;
			playing = true;
			Trace.Write("particles " + Trace.Path(this) + " play");
		}

		public void Stop()
		{
			if (!playing) return;
			playing = false;
			Trace.Write("particles " + Trace.Path(this) + " stop");
		}

		public void Emit(int count) => Trace.Write("particles " + Trace.Path(this) + " emit " + count);
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		internal override void OnAttached() => cameras.Add(this);
		internal override void EngineDestroy() => cameras.Remove(this);

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main => cameras.FirstOrDefault(c => Alive(c) && c.isActiveAndEnabled && c.CompareTag("MainCamera"));

		/// <summary>
		/// The orthographic flag is ignored and the orthographic mapping is always used; Unity uses
		/// a perspective projection when the flag is false.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float x = (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
			float y = (p.y / Screen.height - 0.5f) * 2f * orthographicSize;
			return new Vector3(c.x + x, c.y + y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
				((w.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.forward);
	}

	public static class Screen
	{
		/// <summary>Stand-in: the size of the screen the host plays on (set by the host).</summary>
		public static int width { get; set; } = 2048;
		public static int height { get; set; } = 1536;
	}

	/// <summary>Stand-in only: each shape asked for is written to the trace, through the matrix into world space: "gizmo KIND COLOUR points, or centre and size".</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawLine(Vector3 from, Vector3 to) => Draw("line", matrix.MultiplyPoint3x4(from), matrix.MultiplyPoint3x4(to));
		public static void DrawCube(Vector3 center, Vector3 size) => Draw("cube", matrix.MultiplyPoint3x4(center), Size(size));
		public static void DrawWireCube(Vector3 center, Vector3 size) => Draw("wirecube", matrix.MultiplyPoint3x4(center), Size(size));
		public static void DrawWireSphere(Vector3 center, float radius) => Draw("wiresphere", matrix.MultiplyPoint3x4(center), radius.ToString("F2", global::System.Globalization.CultureInfo.InvariantCulture));
		static Vector3 Size(Vector3 size) => matrix.MultiplyPoint3x4(size) - matrix.MultiplyPoint3x4(Vector3.zero);
		static void Draw(string kind, object a, object b) => Trace.Write("gizmo " + kind + " " + color + " " + a + " " + b);
	}
}
