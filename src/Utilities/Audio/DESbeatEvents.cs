/*
 * Keys beat events; OnBeat is the sole member, with value 0.
 */
using UnityEngine;

namespace landaRia.Utilities.Audio
{
	public enum DESbeatEvents
	{
		OnBeat
	}
}
