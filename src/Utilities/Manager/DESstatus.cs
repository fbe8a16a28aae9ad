/*
 * Keeps a status as an integer index into the list of values of an enum that SetEnum<T> captures.
 * Bool, enum and string inputs are each mapped to an index and passed on to SetValue(int), which
 * raises OnStatusEvent only when the index changes or SetForce was called first. The enum-based
 * setters do nothing until SetEnum has run. Triggers are kept apart: SetTrigger stores an enum and
 * raises OnTriggerEvent without touching the status index. Every setter except SetRandom first
 * checks GetEnable.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using landaRia.Utilities.Base;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Query;
using landaRia.Utilities.Manager;

namespace landaRia.Utilities.Manager
{
	public class DESstatus : DESmanager
	{
		// -------------------------------------------------------------------------
		// Delegate events
		// -------------------------------------------------------------------------
		
		#region Delegate events
		
		public event DESeventDelegate<DESstatus> OnStatusEvent;
      
		/// <summary>
		/// Raises the event only when a handler is attached. The event carries the OnStatus kind
		/// and this instance.
		/// </summary>
		private void onStatusChanged() 
		{
			if (OnStatusEvent != null) 
			{
				OnStatusEvent(new DESevent<DESstatus>(DESstatusEvents.OnStatus, this));
			}
		}
		
		public event DESeventDelegate<DESstatus> OnTriggerEvent;

		private void onTriggerChanged()
		{
			if (OnTriggerEvent != null)
			{
				OnTriggerEvent(new DESevent<DESstatus>(DESstatusEvents.OnTrigger, this));
			}
		}
		
		#endregion
		
		// -------------------------------------------------------------------------
		// Private variables
		// -------------------------------------------------------------------------
		
		#region Private variables
		
		private int statusValue = -1;
		/// <summary>
		/// Set by SetEnum. GetValue&lt;Enum&gt; uses it to parse names back into enum values.
		/// </summary>
		private Type statusType;
		/// <summary>
		/// The position of a value in this list is its status index, in the order Enum.GetValues
		/// returns.
		/// </summary>
		private List<Enum> statusList;
		
		/// <summary>
		/// Holds the last accepted trigger. It never changes the status index.
		/// </summary>
		private Enum statusTrigger;
		
		/// <summary>
		/// Pool of pending random picks. Its head is the value SetRandom chose last.
		/// </summary>
		private List<Enum> statusRandom;
		
		/// <summary>
		/// One-shot flag that is cleared by the next SetValue(int) that passes the enable check.
		/// </summary>
		private bool eventForce = false;
		
		#endregion
		
		// -------------------------------------------------------------------------
		// Public Methods
		// -------------------------------------------------------------------------
		#region Util Methods
		
		public DESstatus SetEnum<T>()
		{
			// Replaces the value list but keeps the current index. Returns this so calls can be
			// chained.
			statusType = typeof(T);
			Array enumArray = global::System.Enum.GetValues(statusType);
			
			statusList = new List<Enum>();
			foreach(Enum item in enumArray)
			{
				statusList.Add(item);
			}
			
			return this;
		}
		
		public Type GetEnum()
		{
			return statusType;
		}
		
		/// <summary>
		/// int returns the raw index, even -1. string and enum need an index inside the list,
		/// otherwise they give default. bool is true only for index 1, so index 2 reads as false.
		/// Any other T gives default.
		/// </summary>
		public T GetValue<T>()
		{
			if(typeof(T) == typeof(int))
			{
				return (T)Convert.ChangeType(statusValue, typeof(int));
			}
			else if(typeof(T) == typeof(string) && statusList != null && statusList.Count > statusValue && statusValue > -1)
			{
				return (T)Convert.ChangeType(statusList[statusValue].ToString(), typeof(string));
			}
			else if((typeof(T) == typeof(Enum) || typeof(T).IsSubclassOf(typeof(Enum))) && statusList != null 
				                                                                     && statusList.Count > statusValue 
				                                                                     && statusValue > -1)
			{
				return (T)(object)Enum.Parse(statusType, statusList[statusValue].ToString());
			}
			else if(typeof(T) == typeof(bool))
			{
				return (T)Convert.ChangeType((statusValue == 1) ? true : false, typeof(bool));
			}
			return default(T);
		}
		
		public void SetValue(int paramStatus)
		{
			if(GetEnable() == false) return;
			
			// A repeated value raises no event. For example, SetValue(3) twice fires once, unless
			// SetForce is called in between.
			if(statusValue != paramStatus || eventForce)
			{
				statusValue = paramStatus;
				this.onStatusChanged();
				
				eventForce = false;
			}
		}
		
		public void SetValue(bool paramStatus)
		{
			if(GetEnable() == false) return;
			
			// Maps true to 1 and false to 0.
			SetValue((paramStatus) ? 1 : 0);
		}
		
		public void SetValue(Enum paramStatus)
		{
			if(GetEnable() == false || statusList == null) return;
			
			if(statusList.Contains(paramStatus))
			{
				// IndexOf returns the first equal entry.
				int targetValue = statusList.IndexOf(paramStatus);
				SetValue(targetValue);
			}
		}
		
		public void SetValue(string paramStatus)
		{
			if(GetEnable() == false || statusList == null) return;
			
			for(int i = 0; i < statusList.Count; i += 1)
			{
				if(statusList[i].ToString() == paramStatus)
				{
					SetValue(i);
					break;
				}
			}
		}
		
		public void SetFirst()
		{
			if(GetEnable() == false || statusList == null) return;
			
			SetValue(0);
		}
		
		public void SetLast()
		{
			if(GetEnable() == false || statusList == null) return;
			
			SetValue(statusList.Count - 1);
		}
		
		public void SetNext()
		{
			if(GetEnable() == false || statusList == null) return;
			
			// Wraps from the last index to 0. With three values, 2 goes to 0, and -1 goes to 0.
			int targetValue = (statusValue != statusList.Count-1) ? (statusValue+1) : 0;
			SetValue(targetValue);
		}
		
		public void SetBack()
		{
			if(GetEnable() == false || statusList == null) return;
			
			// Wraps from 0 to the last index. With three values, 0 goes to 2.
			int targetValue = (statusValue != 0) ? (statusValue-1) : statusList.Count-1;
			SetValue(targetValue);
		}
		
		/// <summary>
		/// Each call drops the previous pick from the head of the pool. When the pool is empty it
		/// is rebuilt from statusList minus ignoreList and handed to DESrandom.List along with the
		/// last pick. ignoreList only matters on a rebuild. For A, B, C ignoring B, the pool holds
		/// C and A: the calls use them in turn, then rebuild.
		/// </summary>
		public int SetRandom(params Enum[] ignoreList)
		{
			Enum lastValue = null;
			if(statusRandom != null && statusRandom.Count > 0) 
			{
				lastValue = statusRandom[0];
				statusRandom.RemoveAt(0);
			}
			
			if(statusRandom == null || statusRandom.Count == 0) 
			{
				statusRandom = new List<Enum>();
				foreach(Enum item in statusList) 
				{
					bool ignoreValue = false;
					foreach(Enum ignore in ignoreList) 
					{
						if(item.Equals(ignore)) ignoreValue = true;
					}
					if(ignoreValue == false) statusRandom.Add(item);
				}
				DESrandom.List<Enum>(statusRandom, lastValue);
			}
			
			SetValue(statusRandom[0]);
			
			return GetValue<int>();
		}
		
		/// <summary>
		/// Lets the next SetValue fire even for an unchanged value, as in SetForce().SetValue(x).
		/// </summary>
		public DESstatus SetForce()
		{
			eventForce = true;
			
			return this;
		}
		
		public T GetTrigger<T>()
		{
			// Converts the stored trigger to T by its name.
			return (T)Enum.Parse(typeof(T), statusTrigger.ToString());
		}
		
		public void SetTrigger(Enum paramTrigger)
		{
			if(GetEnable() == false || statusList == null) return;
			
			// The trigger must be one of the SetEnum values. It fires on every accepted call, even
			// a repeated one.
			if(statusList.Contains(paramTrigger))
			{
				statusTrigger = paramTrigger;
				this.onTriggerChanged();
			}
		}
		
		#endregion
		
		#region Compare Methods
		
		public bool IsValue(Enum compareValue)
		{
			// GetValue<Enum> gives null for an index outside the list, so the comparison is false
			// then.
			return compareValue.Equals(GetValue<Enum>()); 
		}
		
		public bool isForce()
		{
			return eventForce;
		}
		
		#endregion
		
		// -------------------------------------------------------------------------
		// Static Methods
		// -------------------------------------------------------------------------
		
		public static DESstatus Find(Transform transObject, Enum paramID = null)
		{
			// Passes the Transform and ID to the inherited Find<DESstatus>.
			return Find<DESstatus>(transObject, paramID);
		}
	}
}
