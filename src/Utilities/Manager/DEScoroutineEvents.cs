/*
 * Keys coroutine events OnPlay, OnPause, OnStart and OnEnd, numbered 0 to 3.
 */
using UnityEngine;

namespace landaRia.Utilities.Manager
{
	public enum DEScoroutineEvents
	{
		OnPlay,
		OnPause,
		OnStart,
		OnEnd
	}
}
