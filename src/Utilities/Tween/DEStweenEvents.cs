/*
 * Keys tween events OnEnter, OnTime, OnRepeat and OnExit, numbered 0 to 3.
 */
using UnityEngine;

namespace landaRia.Utilities.Tween
{
	public enum DEStweenEvents
	{
		OnEnter,
		OnTime,
		OnRepeat,
		OnExit
	}
}
