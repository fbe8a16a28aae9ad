/*
 * Keys manager events: OnEnabled is 0, OnDisabled is 1.
 */
using UnityEngine;

namespace landaRia.Utilities.Manager
{
	public enum DESmanagerEvents
	{
		OnEnabled,
		OnDisabled
	}
}
