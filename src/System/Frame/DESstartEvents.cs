/*
 * Keys start events: OnLoad is 0, OnReady is 1.
 */
using UnityEngine;

namespace landaRia.System.Frame
{
	public enum DESstartEvents
	{
		OnLoad,
		OnReady
	}
}
