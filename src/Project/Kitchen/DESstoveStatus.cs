/*
 * Lists stove statuses idle, play and fire with values 0, 1 and 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESstoveStatus
	{
		idle,
		play,
		fire
	}
}
