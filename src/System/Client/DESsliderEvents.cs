/*
 * Keys slider events OnDrag, OnDrop and OnMove, numbered 0 to 2.
 */
using UnityEngine;

namespace landaRia.System.Client
{
	public enum DESsliderEvents
	{
		OnDrag,
		OnDrop,
		OnMove
	}
}
