// Stand-in for UnityEngine.SceneManagement: not Unity. Scenes are not files here: the host
// registers, under each scene's name, the code that builds its objects. Loading builds them on
// the next frame and then runs their Awake and OnEnable, as Unity does; each load is written to
// the trace.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly int handle;
		internal Scene(int handle) { this.handle = handle; }
		public string name => SceneManager.NameOf(handle);
		public bool isLoaded => handle != 0 && SceneManager.loaded.Contains(handle);
		public GameObject[] GetRootGameObjects()
		{
			int h = handle;
			return GameObject.all.Where(g => g.sceneHandle == h && g.transform.parent == null).ToArray();
		}
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation op, float due)> queue = new List<(string, LoadSceneMode, AsyncOperation, float)>();

		/// <summary>Stand-in: seconds of game time an asynchronous load takes; LoadScene is done on the next frame.</summary>
		public static float AsyncSeconds = 0.5f;
		static readonly List<string> names = new List<string> { string.Empty };
		internal static readonly HashSet<int> loaded = new HashSet<int>();
		internal static int buildingHandle;

		/// <summary>Stand-in only: the code that builds the scene of that name.</summary>
		public static void Register(string name, Action build) => builders[name] = build;

		internal static string NameOf(int handle) => handle > 0 && handle < names.Count ? names[handle] : string.Empty;

		public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) => Load(name, mode, 0f);

		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single) => Load(name, mode, AsyncSeconds);

		static AsyncOperation Load(string name, LoadSceneMode mode, float seconds)
		{
			if (!builders.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			var op = new AsyncOperation();
			queue.Add((name, mode, op, Time.time + seconds));
			return op;
		}

		/// <summary>Builds the scenes asked for in an earlier frame.</summary>
		internal static void Tick()
		{
			var due = queue.Where(q => q.due <= Time.time + 1E-05f).ToList();
			queue.RemoveAll(due.Contains);
			foreach (var (name, mode, op, _) in due) Build(name, mode, op);
		}

		static void Build(string name, LoadSceneMode mode, AsyncOperation op)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToList()) Object.Destroy(g);
				loaded.Clear();
			}
			names.Add(name);
			int handle = names.Count - 1;
			Trace.Write("scene " + name);
			Player.BeginBuild();
			buildingHandle = handle;
			try
			{
				builders[name]();
			}
			finally
			{
				buildingHandle = 0;
				loaded.Add(handle);
				Player.EndBuild();
			}
			op.Finish();
		}

		internal static void Reset()
		{
			queue.Clear();
			loaded.Clear();
			names.RemoveRange(1, names.Count - 1);
			Resources.Reset();
		}
	}
}
