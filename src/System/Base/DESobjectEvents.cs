/*
 * Keys object events: OnEnabled is 0, OnDisabled is 1.
 */
using UnityEngine;

namespace landaRia.System.Base
{
	public enum DESobjectEvents
	{
		OnEnabled,
		OnDisabled
	}
}
