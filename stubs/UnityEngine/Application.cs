// Stand-in for Unity's Application, Input, Cursor, Random, Resources, WWW, TextAsset and
// ScriptableObject: not Unity. Random is seedable; Resources hands out blank placeholder assets
// by path; WWW reads local files; OpenURL is written to the trace.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, tvOS = 31 }

	public static class Application
	{
		public static bool isPlaying => !Player.Editing;
		public static bool isEditor => false;

		/// <summary>The platform this runs on.</summary>
		public static RuntimePlatform platform =>
			OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer :
			OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		/// <summary>The StreamingAssets folder beside the program.</summary>
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string persistentDataPath => Path.Combine(Path.GetTempPath(), "landaRia");

		public static void OpenURL(string url) => Trace.Write("url " + url);
		public static void Quit() => Trace.Write("quit");
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }

	public static class Input
	{
		/// <summary>Stand-in: the pointer position in pixels, set by the host as it feeds touches.</summary>
		public static Vector3 mousePosition { get; set; }
		internal static readonly HashSet<int> buttons = new HashSet<int>();
		public static bool GetMouseButton(int button) => buttons.Contains(button);
		public static bool GetKeyDown(KeyCode key) => false;
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class Random
	{
		static global::System.Random generator = new global::System.Random(0);

		public static void InitState(int seed) => generator = new global::System.Random(seed);

		/// <summary>0..1, both ends included.</summary>
		public static float value => (float)(generator.Next(0, 16777217) / 16777216.0);

		/// <summary>min..max, both ends included.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;

		/// <summary>min..max-1; min when max is not above min.</summary>
		public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
			}
		}
	}

	public class TextAsset : Object
	{
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; } = string.Empty;
		public byte[] bytes => global::System.Text.Encoding.UTF8.GetBytes(text);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Stand-in only: puts an asset under a path, as a file under Resources/ would be.</summary>
		public static void Add(string path, Object asset) => assets[path] = asset;

		/// <summary>The asset under the path; a path with none gives a blank placeholder clip named after it.</summary>
		public static Object Load(string path)
		{
			if (!assets.TryGetValue(path, out Object asset))
			{
				asset = new AudioClip(Path.GetFileName(path), AudioClip.PlaceholderSeconds);
				assets[path] = asset;
			}
			return asset;
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;

		public static ResourceRequest LoadAsync(string path)
		{
			var request = new ResourceRequest { asset = Load(path) };
			request.Finish();
			return request;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			op.Finish();
			return op;
		}

		internal static void Reset() => assets.Clear();
	}

	/// <summary>Reads a local file (a path or a file:// address) at once.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			try
			{
				bytes = File.ReadAllBytes(path);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				error = e.Message;
			}
		}

		public string url { get; }
		public byte[] bytes { get; }
		public string error { get; }
		public string text => bytes == null ? string.Empty : global::System.Text.Encoding.UTF8.GetString(bytes);
		public bool isDone => true;
		public override bool keepWaiting => false;
		public void LoadImageIntoTexture(Texture2D texture) => texture.LoadImage(bytes);
		public void Dispose() { }
	}
}
