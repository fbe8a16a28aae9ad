/*
 * Keys root events with a single member, OnLoad, at value 0.
 */
using UnityEngine;

namespace landaRia.System.Frame
{
	public enum DESrootEvents
	{
		OnLoad
	}
}
