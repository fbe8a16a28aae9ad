// Stand-in for UnityEngine.Behaviour and MonoBehaviour: not Unity. Scripts get Unity's messages
// (Awake, OnEnable, Start, Update, ...) from the stand-in frame loop (Player), coroutines,
// Invoke and SendMessage, written from how the game calls them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool enabledValue = true;
		internal bool awoken;
		internal bool started;
		internal bool live;

		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (owner != null && awoken && owner.activeInHierarchy)
				{
					if (value) Player.Enable(this);
					else Player.Disable(this);
				}
			}
		}

		public bool isActiveAndEnabled => enabledValue && owner != null && owner.activeInHierarchy;

		/// <summary>Engine components' own Awake/OnEnable/OnDisable/OnDestroy.</summary>
		internal virtual void EngineAwake() { }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineDestroy() { }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			var c = new Coroutine(this, routine);
			Player.StartRoutine(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Messages.Find(GetType(), methodName);
			var routine = m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
			var c = StartCoroutine(routine);
			if (c != null) c.methodName = methodName;
			return c;
		}

		public void StopCoroutine(IEnumerator routine) => Player.StopRoutines(this, c => c.root == routine);
		public void StopCoroutine(Coroutine routine) => Player.StopRoutines(this, c => c == routine);
		public void StopCoroutine(string methodName) => Player.StopRoutines(this, c => c.methodName == methodName);
		public void StopAllCoroutines() => Player.StopRoutines(this, c => true);

		public void Invoke(string methodName, float time) => Player.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Player.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Player.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Player.CancelInvoke(this, methodName);
		public bool IsInvoking(string methodName) => Player.IsInvoking(this, methodName);
		public bool IsInvoking() => Player.IsInvoking(this, null);

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal object wait;
		internal float waitUntil;
		internal long waitSeq;
		internal bool done;
		internal bool stopped;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal global::System.Action onDone;
		public bool isDone { get; internal set; }
		/// <summary>
		/// This stub reports only 0 or 1, jumping straight to 1 when the operation finishes, unlike
		/// Unity, where progress climbs through values between 0 and 1 while loading.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
		/// <summary>
		/// This stub only stores the flag and nothing here reads it, unlike Unity, where a scene
		/// load with it set to false stops at 0.9 progress and does not activate.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }

		internal void Finish()
		{
			isDone = true;
			onDone?.Invoke();
		}
	}
}
