/*
 * Keys sprite events OnDisplay, OnFading, OnStart and OnEnd, valued 0 to 3.
 */
using UnityEngine;

namespace landaRia.Utilities.Manager
{
	public enum DESspriteEvents
	{
		OnDisplay,
		OnFading,
		OnStart,
		OnEnd
	}
}
