/*
 * Base component for a named manager on a GameObject that can be switched on and off. SetEnable
 * raises OnEnabledEvent or OnDisabledEvent only when the flag actually changes. Find looks for a
 * manager of the exact requested type and name on a transform, and adds a new one when none
 * matches.
 */
using UnityEngine;
using System;
using landaRia.Utilities.Events;

namespace landaRia.Utilities.Manager
{
	public class DESmanager : MonoBehaviour
	{
		public event           DESeventDelegate<DESmanager> OnEnabledEvent;
		public event           DESeventDelegate<DESmanager> OnDisabledEvent;

		[SerializeField] private Enum managerName;

		private bool           managerEnable = true;

		public void SetName(Enum paramName)
		{
			managerName = paramName;
		}

		public Enum GetName()
		{
			return managerName;
		}

		public bool IsName(Enum paramName)
		{
			return (managerName == null && paramName == null) || (managerName != null && managerName.Equals(paramName));
		}

		public void SetEnable(bool paramEnable)
		{
			// Setting the same value again does nothing, so listeners see only real transitions.
			if(managerEnable == paramEnable)
			{
				return;
			}
			managerEnable = paramEnable;
			if(managerEnable && OnEnabledEvent != null)
			{
				OnEnabledEvent(new DESevent<DESmanager>(DESmanagerEvents.OnEnabled, this));
			}
			else if(!managerEnable && OnDisabledEvent != null)
			{
				OnDisabledEvent(new DESevent<DESmanager>(DESmanagerEvents.OnDisabled, this));
			}
		}

		public bool GetEnable()
		{
			return managerEnable;
		}

		public static T Find<T>(Transform transObject, Enum paramName=null) where T : DESmanager
		{	
			T[] components = transObject.GetComponents<T>();
			foreach(T item in components)
			{
				// Derived types are skipped, so Find<DESmanager> never returns a DESmecanim on the
				// same object.
				if(item.GetType().IsSubclassOf(typeof(T)))
				{
					continue;
				}
				if((item.GetName() == null && paramName == null) || (item.GetName() != null && item.GetName().Equals(paramName)))
				{
					return item;
				}
			}
			// When nothing matches, a new component is added and given the name, so the result is
			// never null.
			T result = transObject.gameObject.AddComponent<T>();
			result.SetName(paramName);
			return result;
		}
	}
}
