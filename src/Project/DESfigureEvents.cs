/*
 * Keys figure events OnTouch, OnShow, OnHide and OnSwitch, numbered 0 to 3.
 */
using UnityEngine;

namespace landaRia.Project
{
	public enum DESfigureEvents
	{
		OnTouch,
		OnShow,
		OnHide,
		OnSwitch
	}
}
