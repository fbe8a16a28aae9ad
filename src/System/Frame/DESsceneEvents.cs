/*
 * Keys scene events OnLoad, OnStart, OnMove, OnHide and OnShow, valued 0 to 4.
 */
using UnityEngine;

namespace landaRia.System.Frame
{
	public enum DESsceneEvents
	{
		OnLoad,
		OnStart,
		OnMove,
		OnHide,
		OnShow
	}
}
