using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Query;

namespace landaRia.System.Base
{
	/// <summary>
	/// Base object, working as component for any other components on scene.
	/// </summary>
	[DisallowMultipleComponent()]
	public abstract class DESobject : MonoBehaviour
	{
		#region Events
		#region OnEnabled
		/// <summary>
		/// Occurs when on enabled.
		/// </summary>
		public event DESeventDelegate<DESobject> OnEnabledEvent;
		#endregion

		#region OnDisabled
		/// <summary>
		/// Occurs when on disabled.
		/// </summary>
		public event DESeventDelegate<DESobject> OnDisabledEvent;
		#endregion
		#endregion

		#region Private Variables
		private string objectID;
		/// <summary>
		/// Resolved lazily from the nearest ancestor transform that carries a DESobject, skipping
		/// plain GameObjects in between.
		/// </summary>
		private DESobject objectParent;
		/// <summary>
		/// Built lazily from the transform tree and then kept in step by SetChild and SetRemove;
		/// stays null until first asked for.
		/// </summary>
		private List<DESobject> objectChildren;
		private DESquery objectQuery;
		private bool objectInit;
		private bool objectEnable;
		#endregion

		#region Protected Variables
		protected Dictionary<Object, bool> objectStatus;
		#endregion

		#region Public Fields
		#region enabled
		/// <summary>
		/// Read-only here on purpose, so that switching on or off goes through SetEnable and keeps
		/// objectEnable in step with the component state.
		/// </summary>
		public new bool enabled
		{
			get
			{
				return base.enabled;
			}
		}
		#endregion
		#endregion

		#region Protected Methods
		#region Awake
		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected virtual void Awake()
		{

		}
		#endregion

		#region Start
		/// <summary>
		/// Start this instance.
		/// </summary>
		protected virtual void Start()
		{

		}
		#endregion

		#region Pre
		/// <summary>
		/// First initialization step.
		/// </summary>
		protected virtual void Pre()
		{

		}
		#endregion

		#region Init
		/// <summary>
		/// Second initialization step.
		/// </summary>
		protected virtual void Init()
		{

		}
		#endregion

		#region Post
		/// <summary>
		/// Last initialization step.
		/// </summary>
		protected virtual void Post()
		{

		}
		#endregion
		#endregion

		#region Public Methods
		#region SetInit
		/// <summary>
		/// Sets the initialize state.
		/// </summary>
		public virtual void SetInit()
		{
			// Guards against running the three steps twice; the flag is set before Pre so a call
			// made from inside a step returns at once.
			if (objectInit == true)
			{
				return;
			}
			objectInit = true;

			// Subclasses can rely on this order: Pre, then Init, then Post, all within one call.
			Pre();
			Init();
			Post();
		}
		#endregion

		#region GetInit
		/// <summary>
		/// Gets the initialize state.
		/// </summary>
		/// <returns>The initialize state.</returns>
		public bool GetInit()
		{
			return objectInit;
		}
		#endregion

		#region SetEnable
		/// <summary>
		/// Sets the enable state.
		/// </summary>
		/// <param name="paramStatus">If set to <c>true</c> parameter status.</param>
		public virtual void SetEnable(bool paramStatus)
		{
			objectEnable = paramStatus;
			base.enabled = paramStatus;
		}
		#endregion

		#region GetEnable
		/// <summary>
		/// Gets the enable state.
		/// </summary>
		/// <returns>The enable.</returns>
		public bool GetEnable()
		{
			return objectEnable;
		}
		#endregion

		#region SetReset
		/// <summary>
		/// Clears only the cached tree data; the init, enable and cache state stay as they are, and
		/// the next query rebuilds from the transforms.
		/// </summary>
		public void SetReset()
		{
			objectID = null;
			objectParent = null;
			objectChildren = null;
			objectQuery = null;
		}
		#endregion

		#region GetID
		/// <summary>
		/// Gets the id.
		/// </summary>
		/// <returns>The identifier.</returns>
		public string GetID()
		{
			// Built once and cached; SetParent clears the cache, but children of a moved object
			// keep their old cached ids.
			if (objectID == null || objectID == string.Empty)
			{
				DESobject parent = this;
				ArrayList paths = new ArrayList();
				while (parent != null)
				{
					paths.Add(parent.GetName());
					parent = parent.GetParent();
				}
				objectID = string.Empty;
				// Names are gathered leaf first, so the list is reversed to read from root to
				// self, e.g. "Root", "Menu", "Button" gives "Root_Menu_Button".
				paths.Reverse();
				for (int i = 0; i < paths.Count; i++)
				{
					objectID += (string)paths[i];
					if (i < paths.Count - 1)
					{
						objectID += "_";
					}
				}
			}
			return objectID;
		}
		#endregion

		#region GetName
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			return name;
		}
		#endregion

		#region GetIndex
		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <returns>The index.</returns>
		public int GetIndex()
		{
			if (GetParent() != null)
			{
				List<DESobject> siblings = GetParent().GetChildren();
				if (siblings != null)
				{
					return siblings.IndexOf(this);
				}
			}
			return -1;
		}
		public int GetIndex<T>() where T : DESobject
		{
			if (GetParent() != null)
			{
				List<T> siblings = GetParent().GetChildren<T>();
				if (siblings != null)
				{
					// When this object is not a T the cast gives null, and IndexOf then returns -1
					// unless a null entry exists.
					return siblings.IndexOf(this as T);
				}
			}
			return -1;
		}
		#endregion

		#region GetClass
		/// <summary>
		/// Gets the class name.
		/// </summary>
		/// <returns>The class name.</returns>
		public string GetClass()
		{
			// Drops the first three characters of the type name, so a type named DESbutton gives
			// "button"; a name shorter than three characters throws.
			return GetType().Name.Substring(3);
		}
		#endregion

		#region SetParent
		/// <summary>
		/// Sets the parent.
		/// </summary>
		/// <param name="paramParent">Parameter parent.</param>
		public void SetParent(DESobject paramParent)
		{
			DESobject prevParent = GetParent();
			if (prevParent != paramParent)
			{
				// The id is cleared because it is built from the parent chain.
				objectParent = paramParent; objectID = null;
				// paramParent must not be null here, or this call throws.
				if (paramParent.GetChildren().IndexOf(this) == -1)
				{
					// SetChild calls back into SetParent, which now finds the parent already set
					// and stops, so the pair does not recurse forever.
					paramParent.SetChild(this);
				}
				if (prevParent != null && prevParent.GetChildren().IndexOf(this) != -1)
				{
					// Removal from the old parent happens after linking to the new one, so the
					// object is never left without any parent list.
					prevParent.SetRemove(this); 
				}
			}
		}
		#endregion

		#region SetChild
		/// <summary>
		/// Sets the child.
		/// </summary>
		/// <param name="paramChild">Parameter child.</param>
		public void SetChild(DESobject paramChild)
		{
			DESobject prevParent = paramChild.GetParent();
			if (prevParent != null && prevParent.GetChildren().IndexOf(paramChild) != -1)
			{
				prevParent.SetRemove(paramChild);
			}
			if (objectChildren == null)
			{
				// Filled from the transform tree first, so adding a child does not leave the other
				// scene children out of the list.
				objectChildren = GetChildren(transform);
			}
			if (objectChildren.IndexOf(paramChild) == -1)
			{
				objectChildren.Add(paramChild);
			}
			// Guarded so the mutual call with SetParent ends after one round.
			if (paramChild.GetParent() != this)
			{
				paramChild.SetParent(this);
			}
		}
		#endregion

		#region SetRemove
		public void SetRemove(DESobject paramChild)
		{
			if (objectChildren == null)
			{
				objectChildren = GetChildren(transform);
			}
			objectChildren.Remove(paramChild);
		}
		#endregion

		#region GetParent
		/// <summary>
		/// Gets the parent.
		/// </summary>
		/// <returns>The parent.</returns>
		public DESobject GetParent()
		{
			if (objectParent == null)
			{
				// Only runs while no parent is cached; a root object searches the transforms again
				// on every call.
				SetParent();
			}
			return objectParent;
		}
		/// <summary>
		/// Gets the parent.
		/// </summary>
		/// <param name="paramName">Parameter name.</param>
		/// <returns>The parent.</returns>
		public DESobject GetParent(string paramName)
		{
			if (paramName == null)
			{
				return GetParent();
			}
			DESobject parent = GetParent();
			while (parent != null)
			{
				if (parent.GetName() == paramName)
				{
					return parent;
				}
				parent = parent.GetParent();
			}
			return null;
		}
		/// <summary>
		/// Gets the parent by generic.
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <returns>The built in parent or any of its ancestors.</returns>
		public T GetParent<T>() where T : DESobject
		{
			DESobject parent = GetParent();
			while (parent != null)
			{
				if (parent is T)
				{
					return parent as T;
				}
				parent = parent.GetParent();
			}
			return null;
		}
		/// <summary>
		/// Gets the parent by generic.
		/// </summary>
		/// <returns>The parent.</returns>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <param name="paramName">Parameter name.</param>
		public T GetParent<T>(string paramName) where T : DESobject
		{
			if (paramName == null)
			{
				return GetParent<T>();
			}
			DESobject parent = GetParent();
			while (parent != null)
			{
				if (parent is T && parent.GetName() == paramName)
				{
					return parent as T;
				}
				parent = parent.GetParent();
			}
			return null;
		}
		#endregion

		#region GetChild
		/// <summary>
		/// Gets the child.
		/// </summary>
		/// <returns>The child.</returns>
		public DESobject GetChild()
		{
			if (objectChildren == null)
			{
				SetChildren();
			}
			// Returns null for an object with no DESobject children rather than throwing.
			return (objectChildren == null || objectChildren.Count <= 0) ? null : objectChildren[0];
		}
		/// <summary>
		/// Gets the child.
		/// </summary>
		/// <returns>The child.</returns>
		/// <param name="paramIndex">Parameter index.</param>
		public DESobject GetChild(int paramIndex)
		{
			if (objectChildren == null)
			{
				SetChildren();
			}
			// Only the upper bound is checked; a negative index throws.
			return (paramIndex >= objectChildren.Count) ? null : objectChildren[paramIndex];
		}
		/// <summary>
		/// Gets the child.
		/// </summary>
		/// <returns>The child.</returns>
		/// <param name="paramName">Parameter name.</param>
		public DESobject GetChild(string paramName)
		{
			if (paramName == null)
			{
				return GetChild();
			}
			if (objectChildren == null)
			{
				SetChildren();
			}
			// Direct children are checked before going deeper, so a matching child wins over a
			// deeper match with the same name.
			foreach (DESobject temp in objectChildren)
			{
				if (temp.GetName() == paramName)
				{
					return temp;
				}
			}
			foreach (DESobject current in objectChildren)
			{
				DESobject child = current.GetChild(paramName);
				if (child != null)
				{
					return child;
				}
			}
			return null;
		}
		/// <summary>
		/// Gets the child by generic.
		/// </summary>
		/// <returns>The child.</returns>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T GetChild<T>() where T : DESobject
		{
			if (objectChildren == null)
			{
				SetChildren();
			}
			foreach (DESobject temp in objectChildren)
			{
				if (temp is T)
				{
					return temp as T;
				}
			}
			foreach (DESobject current in objectChildren)
			{
				DESobject child = current.GetChild<T>();
				if (child != null)
				{
					return child as T;
				}
			}
			return null;
		}
		/// <summary>
		/// Gets the child by generic.
		/// </summary>
		/// <returns>The child.</returns>
		/// <param name="paramIndex">Parameter index.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T GetChild<T>(int paramIndex) where T : DESobject
		{
			if (objectChildren == null)
			{
				SetChildren();
			}
			// Counts only T children, so index 0 means the first child of type T, not the first
			// child overall.
			int currentIndex = -1;
			foreach (DESobject temp in objectChildren)
			{
				if (temp is T)
				{
					currentIndex++;
				}
				if (currentIndex == paramIndex)
				{
					return (temp as T);
				}
			}
			return null;
		}
		/// <summary>
		/// Gets the child by generic.
		/// </summary>
		/// <returns>The child.</returns>
		/// <param name="paramName">Parameter name.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T GetChild<T>(string paramName) where T : DESobject
		{
			if (paramName == null)
			{
				return GetChild<T>();
			}
			if (objectChildren == null)
			{
				SetChildren();
			}
			foreach (DESobject temp in objectChildren)
			{
				if (temp is T && temp.GetName() == paramName)
				{
					return temp as T;
				}
			}
			foreach (DESobject current in objectChildren)
			{
				T child = current.GetChild<T>(paramName);
				if (child != null)
				{
					return child;
				}
			}
			return null;
		}
		#endregion

		#region GetChildren
		/// <summary>
		/// Gets the children.
		/// </summary>
		/// <returns>The children.</returns>
		public List<DESobject> GetChildren()
		{
			if (objectChildren == null)
			{
				SetChildren();
			}
			return objectChildren;
		}
		/// <summary>
		/// Gets the children by generic.
		/// </summary>
		/// <returns>The children.</returns>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public List<T> GetChildren<T>() where T : DESobject
		{
			if (objectChildren == null)
			{
				SetChildren();
			}
			List<T> returnList = new List<T>();
			foreach (DESobject temp in objectChildren)
			{
				if (temp is T)
				{
					returnList.Add(temp as T);
				}
			}
			return returnList;
		}
		/// <summary>
		/// Gets the children by generic.
		/// </summary>
		/// <returns>The children.</returns>
		/// <param name="depthLevel">Depth level.</param>
		/// <param name="depthCurrent">Depth current.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public List<T> GetChildren<T>(int depthLevel, int depthCurrent = 0) where T : DESobject
		{
			if (objectChildren == null)
			{
				SetChildren();
			}
			List<T> returnList = new List<T>();
			foreach (DESobject temp in objectChildren)
			{
				if (temp is T)
				{
					returnList.Add(temp as T);
				}
				if (depthLevel == -1 || depthCurrent < depthLevel)
				{
					// Recursion happens for every child, whether it is a T or not, so T objects
					// below non-T ones are still found.
					List<T> returnCheck = temp.GetChildren<T>(depthLevel, depthCurrent + 1);
					if (returnCheck.Count > 0)
					{
						returnList.AddRange(returnCheck);
					}
				}
			}
			return returnList;
		}
		#endregion

		#region GetLength
		/// <summary>
		/// Gets the length.
		/// </summary>
		/// <returns>The length.</returns>
		public int GetLength()
		{
			if (objectChildren == null)
			{
				SetChildren();
			}
			return objectChildren.Count;
		}
		/// <summary>
		/// Gets the length.
		/// </summary>
		/// <returns>The length.</returns>
		/// <param name="compareObject">Compared type.</param>
		public int GetLength(global::System.Type compareObject)
		{
			if (objectChildren == null)
			{
				SetChildren();
			}
			int compareCount = 0;
			if (objectChildren != null)
			{
				foreach (DESobject current in objectChildren)
				{
					// Matches the exact type only; subclasses of compareObject are not counted.
					if (current.GetType() == compareObject)
					{
						compareCount++;
					}
				}
			}
			return compareCount;
		}
		#endregion

		#region GetTrans
		/// <summary>
		/// Gets the trans.
		/// </summary>
		/// <returns>The trans.</returns>
		/// <param name="gameIndex">Game index.</param>
		public Transform GetTrans(int gameIndex)
		{
			return DEStransform.Children(transform, gameIndex);
		}
		public Transform GetTrans(params string[] gameNames)
		{
			Transform paternity = transform;
			foreach (string currentName in gameNames)
			{
				// Each name steps one level deeper; a missing step ends the walk and yields null.
				paternity = DEStransform.Children(paternity, currentName);
				if (paternity == null)
				{
					break;
				}
			}
			return paternity;
		}
		public GameObject GetGame(int gameIndex)
		{
			Transform component = DEStransform.Children(transform, gameIndex);
			return (component != null) ? component.gameObject : null;
		}
		public GameObject GetGame(params string[] gameNames)
		{
			Transform paternity = transform;
			foreach (string currentName in gameNames)
			{
				paternity = DEStransform.Children(paternity, currentName);
				if (paternity == null)
				{
					break;
				}
			}
			return (paternity != null) ? paternity.gameObject : null;
		}
		#endregion

		#region GetCache
		/// <summary>
		/// Gets the cache.
		/// </summary>
		public bool GetCache(Object cacheTarget)
		{
			// Unknown keys read as false, as does a map that was never created.
			return objectStatus != null && objectStatus.ContainsKey(cacheTarget) && objectStatus[cacheTarget];
		}
		#endregion

		#region SetCache
		/// <summary>
		/// Sets the cache.
		/// </summary>
		public bool SetCache(Object cacheTarget, bool cacheValue)
		{
			if (objectStatus == null)
			{
				objectStatus = new Dictionary<Object, bool>();
			}
			objectStatus[cacheTarget] = cacheValue;
			return cacheValue;
		}
		#endregion

		#region GetQuery
		/// <summary>
		/// Gets the query.
		/// </summary>
		/// <returns>The query.</returns>
		public DESquery GetQuery()
		{
			if (objectChildren == null)
			{
				SetChildren();
			}

			if (objectQuery == null)
			{
				// Created once from the children list at that moment; later child changes are not
				// seen until SetReset clears it.
				objectQuery = DESquery.Init(objectChildren);
			}
			return objectQuery;
		}
		#endregion

		#region ToString
		public override string ToString()
		{
			global::System.Type objType = GetType();
			return (objType.Namespace != null) ? GetID() + " (" + objType.Namespace + "." + objType.Name + ")" : GetID() + " (" + objType.Name + ")";
		}
		#endregion
		#endregion

		#region Private Methods
		#region SetParent
		/// <summary>
		/// Sets the parent.
		/// </summary>
		private void SetParent()
		{
			for (Transform parentNode = transform.parent; parentNode != null; parentNode = parentNode.transform.parent)
			{
				DESobject nodeContent = parentNode.gameObject.GetComponent<DESobject>();
				if (nodeContent != null)
				{
					objectParent = nodeContent;
					break;
				}
			}
		}
		#endregion

		#region SetChildren
		/// <summary>
		/// Method to initialize and set member variable on called.
		/// </summary>
		private void SetChildren()
		{
			objectChildren = GetChildren(transform);
		}
		#endregion

		#region GetChildren
		/// <summary>
		/// Gets the children.
		/// </summary>
		/// <returns>The children.</returns>
		/// <param name="childList">Child list.</param>
		private List<DESobject> GetChildren(Transform childList)
		{
			List<DESobject> returnList = new List<DESobject>();
			if (childList.childCount > 0)
			{
				foreach (Transform childTrans in childList)
				{
					DESobject childRoot = childTrans.GetComponent<DESobject>();
					// Once a DESobject is found, the search stops below it; its own children
					// belong to it, not to this object.
					if (childRoot != null)
					{
						returnList.Add(childRoot);
					}
					else
					{
						// Plain GameObjects are looked through, so DESobjects under them still
						// count as direct children.
						List<DESobject> childCheck = GetChildren(childTrans);
						if (childCheck.Count > 0)
						{
							returnList.AddRange(childCheck);
						}
					}
				}
			}
			return returnList;
		}
		#endregion

		#region On[Event]
		private void OnEnable()
		{
			bool eventNotify = false;
			// A mismatch means the component was switched on by Unity rather than through
			// SetEnable.
			if (objectEnable != enabled)
			{
				// Before SetInit has run, the state is only recorded and the event still fires
				// only if it already matched.
				if (objectInit == false)
				{
					objectEnable = enabled;
				}
				else
				{
					SetEnable(enabled);
					eventNotify = true;
				}
			}
			else
			{
				// When switched on through SetEnable the states already agree, and the event is
				// sent here.
				eventNotify = true;
			}

			// Event Notification
			if (eventNotify && OnEnabledEvent != null)
			{
				OnEnabledEvent(new DESevent<DESobject>(DESobjectEvents.OnEnabled, this));
			}
		}
		private void OnDisable()
		{
			bool eventNotify = false;
			// Before SetInit the state is synced here as well, unlike OnEnable.
			if (objectEnable != enabled)
			{
				SetEnable(enabled);
				eventNotify = true;
			}
			else
			{
				eventNotify = true;
			}

			// Event Notification
			if (eventNotify && OnDisabledEvent != null)
			{
				OnDisabledEvent(new DESevent<DESobject>(DESobjectEvents.OnDisabled, this));
			}
		}
		#endregion
		#endregion
	}
}
