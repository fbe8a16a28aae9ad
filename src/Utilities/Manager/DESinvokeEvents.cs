/*
 * Keys invoke events; OnDelay is the only member, with value 0.
 */
using UnityEngine;

namespace landaRia.Utilities.Manager
{
	public enum DESinvokeEvents
	{
        OnDelay
	}
}
