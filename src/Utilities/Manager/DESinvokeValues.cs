/*
 * Lists nine invoke value keys in three groups of three, delay, random and queue, numbered 0 to 8.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Utilities.Manager
{
	public enum DESinvokeValues
	{
		delayA,
		delayB,
		delayC,
		randomA,
		randomB,
		randomC,
		queueA,
		queueB,
		queueC
	}
}
