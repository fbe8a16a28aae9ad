/*
 * Keys snap events OnMove through OnShow, implicitly numbered 0 to 4.
 */
using UnityEngine;

namespace landaRia.System.Client
{
	public enum DESsnapEvents
	{
		OnMove,
		OnValue,
		OnChange,
		OnHide,
		OnShow
	}
}
