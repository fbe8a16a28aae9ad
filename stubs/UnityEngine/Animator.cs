// Stand-in for Unity's Animator (Mecanim): not Unity. A controller lists states, each with its
// AnimationClip (name, length, events), an optional next state taken at the clip's end, and its
// StateMachineBehaviours. The current state's time advances with the frames and the animator's
// speed; OnStateEnter/Update/Exit and the clips' animation events are sent as Unity sends them.
// Each state entered is written to the trace.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationClip() { }

		/// <summary>Stand-in only: a blank clip of that name and length.</summary>
		public AnimationClip(string name, float length, bool isLooping = false)
		{
			this.name = name;
			this.length = length;
			this.isLooping = isLooping;
		}

		public float length { get; set; } = 1f;
		public bool isLooping { get; set; }
		public AnimationEvent[] events => eventList.ToArray();
		public void AddEvent(AnimationEvent e) => eventList.Add(e);
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	/// <summary>Stand-in only: one state of a controller.</summary>
	public class AnimatorState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		/// <summary>The state taken when this one's clip has run once (null: it stays).</summary>
		public string next;
		public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
	}

	public class RuntimeAnimatorController : Object
	{
		/// <summary>Stand-in only: the states; the first is the default one.</summary>
		public readonly List<AnimatorState> states = new List<AnimatorState>();

		/// <summary>Stand-in only: behaviours on the state machine itself, which every state carries.</summary>
		public readonly List<System.Type> behaviourTypes = new List<System.Type>();

		public AnimationClip[] animationClips => states.Select(s => s.clip).Where(c => c != null).Distinct().ToArray();

		/// <summary>Stand-in only: adds a state playing the clip.</summary>
		public AnimatorState AddState(string name, AnimationClip clip, string next = null)
		{
			var state = new AnimatorState { name = name, clip = clip, next = next };
			states.Add(state);
			return state;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public float speed { get; internal set; }
		public bool loop { get; internal set; }
		public int shortNameHash => Animator.StringToHash(name);
		public bool IsName(string stateName) => name == stateName || "Base Layer." + name == stateName;
	}

	public class Animator : Behaviour
	{
		internal static readonly List<Animator> all = new List<Animator>();

		RuntimeAnimatorController controller;
		AnimatorState current;
		float stateTime;
		bool entered;
		readonly Dictionary<AnimatorState, List<StateMachineBehaviour>> behaviours = new Dictionary<AnimatorState, List<StateMachineBehaviour>>();

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get => controller;
			set
			{
				controller = value;
				behaviours.Clear();
				current = null;
			}
		}

		public static int StringToHash(string name) => name == null ? 0 : name.GetHashCode();

		internal override void OnAttached() => all.Add(this);
		internal override void EngineDestroy() => all.Remove(this);

		/// <summary>As in Unity, an animator that is enabled again starts over in its default state.</summary>
		internal override void EngineEnable()
		{
			if (controller != null && controller.states.Count > 0) Enter(controller.states[0], 0f);
		}

		internal override void EngineDisable() => current = null;

		AnimatorState Find(string stateName)
		{
			string shortName = stateName.StartsWith("Base Layer.") ? stateName.Substring(11) : stateName;
			return controller?.states.FirstOrDefault(s => s.name == shortName);
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			AnimatorState state = Find(stateName);
			if (state == null)
			{
				Debug.LogWarning("Animator.GotoState: State could not be found");
				return;
			}
			if (state == current && float.IsNegativeInfinity(normalizedTime)) return;
			float t = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			Enter(state, t * Length(state));
		}

		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity)
		{
			AnimatorState state = Find(stateName);
			if (state == null)
			{
				Debug.LogWarning("Animator.GotoState: State could not be found");
				return;
			}
			if (state == current && float.IsNegativeInfinity(fixedTime)) return;
			Enter(state, float.IsNegativeInfinity(fixedTime) ? 0f : fixedTime);
		}

		/// <summary>The blend is not drawn: the state is entered at once.</summary>
		public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1, float fixedTime = 0f)
		{
			AnimatorState state = Find(stateName);
			if (state == null)
			{
				Debug.LogWarning("Animator.GotoState: State could not be found");
				return;
			}
			Enter(state, fixedTime);
		}

		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f)
		{
			AnimatorState state = Find(stateName);
			if (state != null) CrossFadeInFixedTime(stateName, transitionDuration, layer, normalizedTime * Length(state));
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(current);

		static float Length(AnimatorState s) => s?.clip != null && s.clip.length > 0f ? s.clip.length : 1f;

		AnimatorStateInfo Info(AnimatorState s)
		{
			if (s == null) return new AnimatorStateInfo { name = string.Empty };
			return new AnimatorStateInfo
			{
				name = s.name,
				normalizedTime = stateTime / Length(s),
				length = Length(s),
				speed = s.speed,
				loop = s.clip != null && s.clip.isLooping
			};
		}

		List<StateMachineBehaviour> Behaviours(AnimatorState s)
		{
			if (!behaviours.TryGetValue(s, out var list))
			{
				list = s.behaviours.ToList();
				foreach (System.Type t in controller.behaviourTypes) list.Add((StateMachineBehaviour)System.Activator.CreateInstance(t));
				behaviours[s] = list;
			}
			return list;
		}

		void Enter(AnimatorState state, float time)
		{
			if (current != null && entered)
			{
				AnimatorState old = current;
				AnimatorStateInfo info = Info(old);
				// A state is left once: a Play from an exit handler does not leave it again.
				entered = false;
				foreach (var b in Behaviours(old)) Player.Guard(this, () => b.OnStateExit(this, info, 0));
				if (current != old) return;
			}
			current = state;
			stateTime = time;
			entered = false;
			Trace.Write("anim " + Trace.Path(this) + " " + state.name);
		}

		internal static void TickAll(float dt)
		{
			foreach (Animator a in all.ToList())
			{
				if (Alive(a) && a.live && a.current != null) a.Tick(dt);
			}
		}

		void Tick(float dt)
		{
			AnimatorState state = current;
			if (!entered)
			{
				// Unity calls OnStateEnter on the first update in the state.
				entered = true;
				AnimatorStateInfo enterInfo = Info(state);
				foreach (var b in Behaviours(state)) Player.Guard(this, () => b.OnStateEnter(this, enterInfo, 0));
				if (current != state) return;
				FireEvents(state, -1f, stateTime);
			}
			float before = stateTime;
			stateTime += dt * speed * state.speed;
			FireEvents(state, before, stateTime);
			if (current != state) return;
			AnimatorStateInfo info = Info(state);
			foreach (var b in Behaviours(state)) Player.Guard(this, () => b.OnStateUpdate(this, info, 0));
			if (current == state && state.next != null && stateTime >= Length(state))
			{
				AnimatorState next = Find(state.next);
				if (next != null) Enter(next, 0f);
			}
		}

		/// <summary>Sends the clip's events whose time lies in (from, to], repeating for a looping clip.</summary>
		void FireEvents(AnimatorState state, float from, float to)
		{
			if (state.clip == null || state.clip.eventList.Count == 0) return;
			float length = Length(state);
			foreach (AnimationEvent e in state.clip.eventList.OrderBy(e => e.time).ToList())
			{
				for (float cycle = 0f; cycle <= (state.clip.isLooping ? to : 0f); cycle += length)
				{
					float at = e.time + cycle;
					if (at > from && at <= to) Send(e);
				}
			}
		}

		void Send(AnimationEvent e)
		{
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
			{
				object arg = e.objectReferenceParameter ?? (object)e.stringParameter ?? e.floatParameter;
				var method = Messages.Find(m.GetType(), e.functionName);
				if (method == null) continue;
				var ps = method.GetParameters();
				if (ps.Length == 1)
				{
					System.Type pt = ps[0].ParameterType;
					arg = pt == typeof(int) ? e.intParameter : pt == typeof(float) ? e.floatParameter : pt == typeof(string) ? e.stringParameter :
						pt == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
				}
				Player.Guard(m, () => Messages.Call(m, e.functionName, arg, true));
			}
		}
	}
}
