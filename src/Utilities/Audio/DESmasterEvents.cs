/*
 * Keys six master audio events, from OnPlay at 0 through OnBeat at 5.
 */
using UnityEngine;

namespace landaRia.Utilities.Audio
{
	public enum DESmasterEvents
	{
		OnPlay,
		OnStop,
		OnLoop,
		OnUpdate,
		OnTime,
		OnBeat
	}
}
