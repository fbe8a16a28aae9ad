/*
 * Keys mecanim events OnState, OnEnter, OnTime and OnExit, numbered 0 to 3.
 */
using UnityEngine;

namespace landaRia.Utilities.Manager
{
	public enum DESmecanimEvents
	{
        OnState,
        OnEnter,
        OnTime,
        OnExit
	}
}
