/*
 * Keys seven input events, from OnBegin at 0 through OnPress at 6.
 */
using UnityEngine;

namespace landaRia.System.Client
{
	public enum DESinputEvents
	{
		OnBegin,
		OnMove,
		OnEnd,
		OnOut,
		OnOver,
		OnTouch,
		OnPress
	}
}
