/*
 * Lists bath mouse statuses numbered 0 to 3, with idle first as the default.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public enum DESmouseStatus
	{
		idle,
		show,
		play,
		hide
	}
}
