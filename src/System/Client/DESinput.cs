/*
 * Routes EasyTouch touch callbacks to listeners registered per 2D collider, turning raw start,
 * down and up callbacks into begin, move, press, over, out, end and touch events. Registrations
 * live in inputRegister. On each callback, GetCurrent finds the registrations whose collider is
 * under the touch point, sorted by descending priority, and their listeners are invoked. A
 * per-registration current list records what happened during one touch and is cleared on touch end
 * or by SetCancel. SetFind goes through Instance, so the Awake of some DESinput must have run
 * first.
 */
using System.Collections.Generic;

using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using HedgehogTeam.EasyTouch;

namespace landaRia.System.Client
{
	public class DESinput : MonoBehaviour
	{
		#region Private Variables
		/// <summary>
		/// Set by the first DESinput to run Awake; later instances leave it unchanged and never
		/// subscribe to touch callbacks.
		/// </summary>
		private static DESinput touchInstance;
		/// <summary>
		/// Records whether the handlers are attached to EasyTouch, so SetTouch never adds or
		/// removes them twice.
		/// </summary>
		private bool touchStatus;
		private List<DESinputRegister> inputRegister = new List<DESinputRegister>();
		#endregion

		#region Sub Class
		/// <summary>
		/// Binds one listener to one collider, with the event kinds it wants (events) and the touch
		/// state reached so far (current).
		/// </summary>
		public class DESinputRegister : global::System.IComparable<DESinputRegister>
		{
			public DESrefererDelegate<Collider2D, Gesture> listener;
			public Collider2D collider;
			public int priority;
			public List<DESinputEvents> events = new List<DESinputEvents>();
			public List<DESinputEvents> current = new List<DESinputEvents>();

			public DESinputRegister(DESinputEvents eventType, DESrefererDelegate<Collider2D, Gesture> listenerObject, Collider2D colliderObject, int listenerPriority = 0)
			{
				events.Add(eventType);
				listener = listenerObject;
				collider = colliderObject;
				priority = listenerPriority;
			}
			/// <summary>
			/// The comparison is reversed so that List.Sort puts higher priority first; for
			/// example, priorities 0, 5, 2 sort to 5, 2, 0.
			/// </summary>
			public int CompareTo(DESinputRegister other)
			{
				return other.priority.CompareTo(priority);
			}
		}
		#endregion

		#region Public Variables
		public static DESinput Instance
		{
			get
			{
				return touchInstance;
			}
		}
		#endregion

		#region Private Methods
		private void Awake()
		{
			if (touchInstance == null)
			{
				touchInstance = this;
				SetTouch(true);
			}
		}
		#endregion

		#region Func.Registration
		/// <summary>
		/// Sets the add event.
		/// </summary>
		/// <param name="eventType">Event type.</param>
		/// <param name="listenerObject">Listener object.</param>
		/// <param name="colliderObject">Collider object.</param>
		public void SetAdd(DESinputEvents eventType, DESrefererDelegate<Collider2D, Gesture> listenerObject, Collider2D colliderObject, int listenerPriority = 0)
		{
			// A listener and collider pair is kept once. A repeated call only adds the event kind,
			// and the priority from the first registration stays.
			foreach (DESinputRegister registerActual in inputRegister)
			{
				if (registerActual.listener == listenerObject && registerActual.collider == colliderObject)
				{
					if (!registerActual.events.Contains(eventType))
					{
						registerActual.events.Add(eventType);
					}
					return;
				}
			}
			inputRegister.Add(new DESinputRegister(eventType, listenerObject, colliderObject, listenerPriority));
		}
		/// <summary>
		/// Removing the last event kind drops the whole registration; the break that follows stops
		/// the loop before it enumerates the modified list.
		/// </summary>
		public void SetRemove(DESinputEvents eventType, DESrefererDelegate<Collider2D, Gesture> listenerObject, Collider2D colliderObject)
		{
			foreach (DESinputRegister registerActual in inputRegister)
			{
				if (registerActual.collider == colliderObject && registerActual.listener == listenerObject)
				{
					if (registerActual.events.Contains(eventType))
					{
						registerActual.events.Remove(eventType);
						if (registerActual.events.Count == 0)
						{
							inputRegister.Remove(registerActual);
						}
					}
					break;
				}
			}
		}
		/// <summary>
		/// Each transform found under transformObject that has a Collider2D is registered for every
		/// listed event. Its priority comes from a DEStouch component, or 0 if there is none.
		/// Returns this for chaining.
		/// </summary>
		public DESinput SetFind(Transform transformObject, string transName, DESrefererDelegate<Collider2D, Gesture> listenerObject, params DESinputEvents[] eventList)
		{
			foreach (Transform data in DEStransform.Children(transformObject, transName, true))
			{
				Collider2D collider = data.GetComponent<Collider2D>();
				if (collider != null)
				{
					DEStouch temp = data.GetComponent<DEStouch>();
					int priority = (temp != null) ? temp.priority : 0;
					foreach (DESinputEvents eventActual in eventList)
					{
						Instance.SetAdd(eventActual, listenerObject, collider, priority);
					}
				}
			}
			return this;
		}
		/// <summary>
		/// Clears the touch state, so a touch in progress gives no press, over, out or touch events
		/// until a new begin.
		/// </summary>
		public void SetCancel()
		{
			foreach (DESinputRegister registerActual in inputRegister)
			{
				registerActual.current = new List<DESinputEvents>();
			}
		}
		#endregion

		#region Func.Subscriber
		public void SetTouch(bool paramStatus)
		{
			if (touchStatus == paramStatus)
			{
				return;
			}
			touchStatus = paramStatus;

			if (touchStatus == true)
			{
				EasyTouch.On_TouchStart += OnBegin;
				EasyTouch.On_TouchDown += OnMove;
				EasyTouch.On_TouchUp += OnEnd;
			}
			else
			{
				EasyTouch.On_TouchStart -= OnBegin;
				EasyTouch.On_TouchDown -= OnMove;
				EasyTouch.On_TouchUp -= OnEnd;
			}
		}
		#endregion

		#region Func.Execute
		private void OnBegin(Gesture gestureObject)
		{
			List<DESinputRegister> selected = GetCurrent(gestureObject.position);
			foreach (DESinputRegister registerActual in selected)
			{
				// Begin is recorded even for listeners not subscribed to OnBegin, because press,
				// out and touch later depend on it.
				registerActual.current.Add(DESinputEvents.OnBegin);
				if (registerActual.events.Contains(DESinputEvents.OnBegin))
				{
					registerActual.listener(new DESreferer<Collider2D, Gesture>(DESinputEvents.OnBegin, registerActual.collider, gestureObject));
				}
			}
		}
		private void OnMove(Gesture gestureObject)
		{
			List<DESinputRegister> selected = GetCurrent(gestureObject.position);
			foreach (DESinputRegister registerActual in selected)
			{
				// Move and over fire only when the touch actually moved; press fires on every down
				// callback while over a collider where the touch began.
				if (gestureObject.deltaPosition.x != 0.0f || gestureObject.deltaPosition.y != 0.0f)
				{
					if (registerActual.events.Contains(DESinputEvents.OnMove))
					{
						registerActual.listener(new DESreferer<Collider2D, Gesture>(DESinputEvents.OnMove, registerActual.collider, gestureObject));
					}
					// A registration marked out that is under the touch again swaps out for over,
					// so over fires once on re-entry.
					if (registerActual.current.Contains(DESinputEvents.OnOut) && !registerActual.current.Contains(DESinputEvents.OnOver))
					{
						registerActual.current.Add(DESinputEvents.OnOver);
						registerActual.current.Remove(DESinputEvents.OnOut);
						if (registerActual.events.Contains(DESinputEvents.OnOver))
						{
							registerActual.listener(new DESreferer<Collider2D, Gesture>(DESinputEvents.OnOver, registerActual.collider, gestureObject));
						}
					}
				}
				if (registerActual.events.Contains(DESinputEvents.OnPress) && registerActual.current.Contains(DESinputEvents.OnBegin))
				{
					registerActual.listener(new DESreferer<Collider2D, Gesture>(DESinputEvents.OnPress, registerActual.collider, gestureObject));
				}
			}

			// Registrations not under the touch that were begun and are not yet out are marked out
			// once, and any over mark is dropped.
			foreach (DESinputRegister registerActual in inputRegister)
			{
				if (!selected.Contains(registerActual))
				{
					if (registerActual.current.Contains(DESinputEvents.OnBegin) && !registerActual.current.Contains(DESinputEvents.OnOut))
					{
						registerActual.current.Add(DESinputEvents.OnOut);
						if (registerActual.current.Contains(DESinputEvents.OnOver))
						{
							registerActual.current.Remove(DESinputEvents.OnOver);
						}
						if (registerActual.events.Contains(DESinputEvents.OnOut))
						{
							registerActual.listener(new DESreferer<Collider2D, Gesture>(DESinputEvents.OnOut, registerActual.collider, gestureObject));
						}
					}
				}
			}
		}
		private void OnEnd(Gesture gestureObject)
		{
			List<DESinputRegister> selected = GetCurrent(gestureObject.position, true);
			foreach (DESinputRegister registerActual in selected)
			{
				if (registerActual.events.Contains(DESinputEvents.OnEnd))
				{
					registerActual.listener(new DESreferer<Collider2D, Gesture>(DESinputEvents.OnEnd, registerActual.collider, gestureObject));
				}
				// Touch fires only if the touch also began on this collider; afterwards all state
				// is reset for the next touch.
				if (registerActual.events.Contains(DESinputEvents.OnTouch) && registerActual.current.Contains(DESinputEvents.OnBegin))
				{
					registerActual.listener(new DESreferer<Collider2D, Gesture>(DESinputEvents.OnTouch, registerActual.collider, gestureObject));
				}
			}
			foreach (DESinputRegister registerActual in inputRegister)
			{
				registerActual.current = new List<DESinputEvents>();
			}
		}
		private List<DESinputRegister> GetCurrent(Vector2 position, bool debugs = false)
		{
			List<DESinputRegister> returnList = new List<DESinputRegister>();

			// A registration is added once for each time its collider appears in the hits at the
			// position.
			foreach (Collider2D colliderActual in DEScollider.Position(position))
			{
				foreach (DESinputRegister registerActual in inputRegister)
				{
					if (registerActual.collider == colliderActual)
					{
						returnList.Add(registerActual);
					}
				}
			}
			returnList.Sort();

			return returnList;
		}
		#endregion
	}
}
