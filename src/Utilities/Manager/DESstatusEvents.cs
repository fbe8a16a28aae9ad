/*
 * Keys status events: OnStatus is 0, OnTrigger is 1.
 */
using UnityEngine;

namespace landaRia.Utilities.Manager
{
	public enum DESstatusEvents
	{
		OnStatus,
		OnTrigger,
	}
}
