/*
 * Keys audio events OnPlay through OnBeat, implicitly numbered 0 to 4.
 */
using UnityEngine;

namespace landaRia.Utilities.Audio
{
	public enum DESaudioEvents
	{
		OnPlay,
		OnStop,
		OnEnd,
		OnTrack,
		OnBeat
	}
}
