/*
 * Lists chest statuses idle, show and play, numbered 0 to 2; idle is the default.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESchestStatus
	{
		idle,
		show,
		play
	}
}
