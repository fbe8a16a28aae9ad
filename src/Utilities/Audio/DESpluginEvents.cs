/*
 * Keys plugin events OnValue, OnInside and OnOutside, numbered 0 to 2.
 */
using UnityEngine;

namespace landaRia.Utilities.Audio
{
	public enum DESpluginEvents
	{
		OnValue,
		OnInside,
		OnOutside
	}
}
