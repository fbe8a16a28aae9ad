/*
 * Keys frequency plugin events; OnNull is the only member, with value 0.
 */
using UnityEngine;

namespace landaRia.Utilities.Audio
{
	public enum DESpluginFrequencyEvents
	{
		OnNull
	}
}
