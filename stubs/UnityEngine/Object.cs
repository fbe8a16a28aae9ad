// Stand-in for UnityEngine's object model: Object, GameObject, Component. Not Unity: a plain
// hierarchy of objects and components with Unity's lifetime rules (== null after Destroy,
// Awake/OnEnable/Start/OnDisable/OnDestroy in the order Unity calls them).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int nextId;
		readonly int instanceId = ++nextId;
		string objectName = string.Empty;
		internal bool destroyed;
		internal bool destroyPending;

		public virtual string name { get => objectName; set => objectName = value; }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() => instanceId;

		internal static bool Alive(Object o) => !(o is null) && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = !Alive(a), bn = !Alive(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o is Object other ? this == other : (o == null && !Alive(this));
		public override int GetHashCode() => instanceId;
		/// <summary>
		/// ToString gives the short type name, as "Cube (GameObject)"; Unity writes the
		/// namespace-qualified name, as "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		/// <summary>Destroyed at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object o)
		{
			if (!Alive(o) || o.destroyPending) return;
			o.destroyPending = true;
			Player.destroyQueue.Add(o);
		}

		public static void Destroy(Object o, float t)
		{
			if (t <= 0f) Destroy(o);
			else Player.Schedule(Time.time + t, () => Destroy(o));
		}

		public static void DestroyImmediate(Object o) { if (Alive(o)) o.DestroyNow(); }

		public static void DestroyObject(Object o) => Destroy(o);
		public static void DestroyObject(Object o, float t) => Destroy(o, t);

		internal virtual void DestroyNow() { destroyed = true; }

		/// <summary>
		/// Does nothing in this stub; Unity moves the object's root into a scene that survives
		/// scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, default, default);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, default, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, true, position, rotation);
		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation);

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		/// <summary>
		/// Only components are searched, so asking for GameObject gives an empty array here,
		/// whereas Unity returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(Alive).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal int sceneHandle;
		readonly Transform transformValue;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sceneHandle = SceneManagement.SceneManager.buildingHandle;
			all.Add(this);
			transformValue = new Transform();
			Attach(transformValue);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => transformValue;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => Alive(this) && activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;
		public SceneManagement.Scene scene => new SceneManagement.Scene(sceneHandle);

		void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
			{
				foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (r != null && GetComponent(r) == null) AddComponent(r);
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			c.OnAttached();
			if (c is Behaviour b) Player.Awaken(b);
			return c;
		}

		public Component GetComponent(Type t) => components.FirstOrDefault(c => Alive(c) && t.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => components.Where(Alive).OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		/// <summary>This object's and its descendants' components, depth first, skipping inactive objects unless asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject g, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			found.AddRange(g.GetComponents<T>());
			foreach (Transform child in g.transformValue.children.ToList()) Collect(child.gameObject, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transformValue; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			if (activeInHierarchy != wasActive)
			{
				Trace.Write((value ? "active " : "inactive ") + Trace.Path(transformValue));
				Player.ActivationChanged(this, value);
			}
		}

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().Where(Alive).ToList())
			{
				received |= Messages.Call(b, method, value, value != null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + method + " has no receiver!");
			}
		}

		public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);

		public static GameObject Find(string path) => Find(path, false);

		internal static GameObject Find(string path, bool inactive)
		{
			foreach (GameObject g in all.Where(g => Alive(g) && (inactive || g.activeInHierarchy)))
			{
				if (!path.Contains('/') && g.name == path) return g;
				// A leading slash is only stripped here, so it does not limit the match to root
				// objects as it does in Unity.
				if (path.Contains('/') && Trace.Path(g.transform).EndsWith(path.TrimStart('/'))) return g;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => Alive(g) && g.activeInHierarchy && g.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transformValue.children.ToList()) child.gameObject.DestroyNow();
			bool wasActive = activeInHierarchy;
			foreach (Component c in components.ToList())
			{
				if (c is Behaviour b) Player.Teardown(b, wasActive);
				c.destroyed = true;
			}
			destroyed = true;
			transformValue.DetachFromParent();
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		/// <summary>Called once the component sits on its GameObject, before Awake.</summary>
		internal virtual void OnAttached() { }

		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;
		public override string name { get => owner?.name; set { if (owner != null) owner.name = value; } }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public bool CompareTag(string t) => owner.tag == t;

		public Component GetComponent(Type t) => owner.GetComponent(t);
		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => owner.SendMessage(method, value, options);
		public void SendMessage(string method, SendMessageOptions options) => owner.SendMessage(method, null, options);

		internal override void DestroyNow()
		{
			// Destroying a Transform destroys its whole GameObject here; Unity refuses to destroy
			// a Transform and logs an error instead.
			if (this is Transform)
			{
				owner.DestroyNow();
				return;
			}
			if (this is Behaviour b) Player.Teardown(b, owner.activeInHierarchy);
			destroyed = true;
			owner.components.Remove(this);
		}
	}

	/// <summary>Calls Unity message methods by name, as Unity finds them on a script.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		public static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out var found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null)
				{
					found = m;
					break;
				}
			}
			cache[(type, name)] = found;
			return found;
		}

		/// <summary>Calls the method if the script has it; false if it has none.</summary>
		public static bool Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			object result;
			try
			{
				result = m.Invoke(b, ps.Length == 0 ? null : new[] { hasArg || arg != null ? arg : Default(ps[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is global::System.Collections.IEnumerator routine) b.StartCoroutine(routine);
			return true;
		}

		static object Default(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;
	}
}
