// Stand-in for the Unity player loop: not Unity. Player.Step() runs one frame with a fixed time
// step in Unity's order (Start, FixedUpdate, physics, Update, Invoke, coroutines, animators,
// LateUpdate, audio, end of frame, destroys). The host and the tests call it; the game never does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>Seconds a frame lasts; one physics step a frame.</summary>
		public const float FrameTime = 0.02f;

		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Behaviour> toStart = new List<Behaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static int deferDepth;
		static readonly List<Behaviour> deferred = new List<Behaviour>();
		static long phaseSeq;
		static long fixedSeq;

		class Timer
		{
			public float at;
			public float repeat;
			public MonoBehaviour owner;
			public string name;
			public Action action;
		}

		/// <summary>Stand-in only: while set, the editor runs the scene, not the player, so Application.isPlaying is false.</summary>
		public static bool Editing { get; set; }

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;

			RunStarts();
			Call("FixedUpdate");
			Physics2D.Simulate(Time.fixedDeltaTime);
			fixedSeq++;
			Resume(c => c.wait is WaitForFixedUpdate && c.waitSeq < fixedSeq);
			Physics2D.SendContacts();

			RunStarts();
			Call("Update");
			RunTimers();
			Resume(Ready);
			SceneManagement.SceneManager.Tick();
			Animator.TickAll(Time.deltaTime);
			Call("LateUpdate");
			AudioSource.TickAll(Time.deltaTime);
			phaseSeq++;
			Resume(c => c.wait is WaitForEndOfFrame && c.waitSeq < phaseSeq);
			FlushDestroys();
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Destroys every object and resets time, so a test starts from an empty world.</summary>
		public static void Reset()
		{
			foreach (GameObject g in GameObject.all.ToList()) if (g.transform.parent == null) g.DestroyNow();
			GameObject.all.Clear();
			behaviours.Clear();
			toStart.Clear();
			routines.Clear();
			timers.Clear();
			deferred.Clear();
			destroyQueue.Clear();
			deferDepth = 0;
			Editing = false;
			Time.time = 0f;
			Time.frameCount = 0;
			Trace.Clear();
			SceneManagement.SceneManager.Reset();
			Physics2D.Reset();
		}

		/// <summary>The object of that name (or a path ending in it), also an inactive one, as the editor's hierarchy shows it.</summary>
		public static GameObject FindAny(string path) => GameObject.Find(path, true);

		/// <summary>
		/// Draws the scene view once, as Unity's editor does: OnDrawGizmos on every active, enabled behaviour that has it,
		/// each starting in white with no matrix.
		/// </summary>
		public static void DrawGizmos()
		{
			foreach (Behaviour b in behaviours.ToList())
			{
				if (!(b is MonoBehaviour m && b.live && Object.Alive(b))) continue;
				Gizmos.color = Color.white;
				Gizmos.matrix = Matrix4x4.identity;
				Guard(b, () => Messages.Call(m, "OnDrawGizmos"));
			}
		}

		/// <summary>While a scene or a copy is being built, Awake waits until the whole tree stands.</summary>
		public static void BeginBuild() => deferDepth++;

		internal static bool Building => deferDepth > 0;

		public static void EndBuild()
		{
			if (--deferDepth > 0) return;
			var list = deferred.ToList();
			deferred.Clear();
			foreach (Behaviour b in list) Awaken(b);
		}

		internal static void Schedule(float at, Action action) => timers.Add(new Timer { at = at, repeat = -1f, action = action });

		internal static void Awaken(Behaviour b)
		{
			if (!Object.Alive(b)) return;
			if (!behaviours.Contains(b)) behaviours.Add(b);
			if (deferDepth > 0)
			{
				deferred.Add(b);
				return;
			}
			if (b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Guard(b, () =>
			{
				b.EngineAwake();
				if (b is MonoBehaviour m) Messages.Call(m, "Awake");
			});
			if (b.enabled && Object.Alive(b) && b.gameObject.activeInHierarchy) Enable(b);
		}

		internal static void Enable(Behaviour b)
		{
			if (b.live) return;
			b.live = true;
			Guard(b, () =>
			{
				b.EngineEnable();
				if (b is MonoBehaviour m) Messages.Call(m, "OnEnable");
			});
			if (!b.started && !toStart.Contains(b)) toStart.Add(b);
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.live) return;
			b.live = false;
			Guard(b, () =>
			{
				b.EngineDisable();
				if (b is MonoBehaviour m) Messages.Call(m, "OnDisable");
			});
		}

		internal static void ActivationChanged(GameObject g, bool active)
		{
			var list = g.GetComponentsInChildren<Behaviour>(true).Where(b => b.gameObject.activeInHierarchy == active).ToList();
			foreach (Behaviour b in list)
			{
				if (!Object.Alive(b)) continue;
				if (active)
				{
					if (!b.awoken) Awaken(b);
					else if (b.enabled) Enable(b);
				}
				else
				{
					Disable(b);
					StopRoutines(b as MonoBehaviour, c => true);
				}
			}
		}

		internal static void Teardown(Behaviour b, bool wasActive)
		{
			if (wasActive) Disable(b);
			if (b.awoken) Guard(b, () =>
			{
				b.EngineDestroy();
				if (b is MonoBehaviour m) Messages.Call(m, "OnDestroy");
			});
			StopRoutines(b as MonoBehaviour, c => true);
			timers.RemoveAll(t => t.owner == b);
			behaviours.Remove(b);
			toStart.Remove(b);
		}

		static void RunStarts()
		{
			while (toStart.Count > 0)
			{
				Behaviour b = toStart[0];
				toStart.RemoveAt(0);
				if (b.started || !Object.Alive(b) || !b.isActiveAndEnabled) continue;
				b.started = true;
				if (b is MonoBehaviour m) Guard(b, () => Messages.Call(m, "Start"));
			}
		}

		static void Call(string message)
		{
			foreach (Behaviour b in behaviours.ToList())
			{
				if (b is MonoBehaviour m && b.started && b.live && Object.Alive(b))
				{
					var method = Messages.Find(m.GetType(), message);
					if (method != null && method.ReturnType == typeof(void) && method.GetParameters().Length == 0)
					{
						Guard(b, () => Messages.Call(m, message));
					}
				}
			}
		}

		/// <summary>Runs the action as Unity runs a script's message: an exception is logged, the frame goes on.</summary>
		internal static void Guard(Object context, Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e, context);
			}
		}

		// ------------------------------------------------------------------------------------
		// Invoke

		internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float repeat)
		{
			timers.Add(new Timer { at = Time.time + delay, repeat = repeat, owner = owner, name = name });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name) => timers.RemoveAll(t => t.owner == owner && (name == null || t.name == name));

		internal static bool IsInvoking(MonoBehaviour owner, string name) => timers.Any(t => t.owner == owner && (name == null || t.name == name));

		static void RunTimers()
		{
			foreach (Timer t in timers.Where(t => t.at <= Time.time + 1E-05f).OrderBy(t => t.at).ToList())
			{
				if (!timers.Contains(t)) continue;
				if (t.repeat > 0f) t.at += t.repeat;
				else timers.Remove(t);
				if (t.action != null) t.action();
				else if (Object.Alive(t.owner) && t.owner.gameObject.activeInHierarchy) Guard(t.owner, () => Messages.Call(t.owner, t.name));
			}
		}

		// ------------------------------------------------------------------------------------
		// Coroutines

		internal static void StartRoutine(Coroutine c)
		{
			routines.Add(c);
			Advance(c);
		}

		internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			if (owner is null) return;
			foreach (Coroutine c in routines.Where(c => c.owner == owner && match(c)).ToList())
			{
				// A coroutine waiting on a stopped one waits on for ever, as in Unity.
				c.done = c.stopped = true;
				routines.Remove(c);
			}
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case WaitForEndOfFrame _:
				case WaitForFixedUpdate _:
					return false;
				case WaitForSeconds _:
					return Time.time + 1E-05f >= c.waitUntil;
				case Coroutine inner:
					return inner.done && !inner.stopped;
				case AsyncOperation op:
					return op.isDone;
				default:
					return c.waitSeq < Time.frameCount;
			}
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in routines.ToList())
			{
				if (!c.done && routines.Contains(c) && ready(c)) Advance(c);
			}
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved = false;
				Guard(c.owner, () => moved = top.MoveNext());
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
					{
						c.done = true;
						routines.Remove(c);
						// A coroutine waiting on this one goes on in the same frame.
						foreach (Coroutine parent in routines.Where(p => p.wait == c && !p.done).ToList()) Advance(parent);
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction))
				{
					c.stack.Push(nested);
					continue;
				}
				c.wait = y;
				c.waitSeq = y is WaitForFixedUpdate ? fixedSeq : (y is WaitForEndOfFrame ? phaseSeq : Time.frameCount);
				if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
				if (y is CustomYieldInstruction custom)
				{
					c.stack.Push(custom);
					c.wait = null;
				}
				// Resumed in the order they yielded, as in Unity.
				if (routines.Remove(c)) routines.Add(c);
				return;
			}
		}

		static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (Object.Alive(o)) o.DestroyNow();
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = Player.FrameTime;
		public static float fixedDeltaTime { get; set; } = Player.FrameTime;
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float unscaledTime => time;
		public static float realtimeSinceStartup => time;
		public static float timeSinceLevelLoad => time;
	}

	/// <summary>
	/// Stand-in only: every visible or audible effect of the game, one line each (clips played and
	/// stopped, animator states, objects shown and hidden, scenes loaded, URLs, logs).
	/// </summary>
	public static class Trace
	{
		public static readonly List<string> Lines = new List<string>();

		/// <summary>Called with each line as it is written (the host prints it).</summary>
		public static Action<string> Echo;

		public static void Write(string line)
		{
			Lines.Add(line);
			Echo?.Invoke(line);
		}

		public static void Clear() => Lines.Clear();

		public static string Path(Transform t)
		{
			if (t is null) return "";
			return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
		}

		public static string Path(Component c) => c is null || c.gameObject is null ? "" : Path(c.transform);
	}

	public static class Debug
	{
		public static void Log(object message) => Trace.Write("log " + message);
		public static void Log(object message, Object context) => Log(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) => Trace.Write("warning " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Trace.Write("error " + message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception e) => Trace.Write("exception " + e);
		public static void LogException(Exception e, Object context) => Trace.Write("exception " + (context is Component c ? Trace.Path(c) + " " : "") + e);
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void Break() { }
		public static bool isDebugBuild => true;
	}
}
