/*
 * Lists piano statuses idle, play, force and silence, numbered 0 to 3 in order.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public enum DESpianoStatus
	{
		idle,
		play,
		force,
		silence
	}
}
