/*
 * Lists picture statuses idle, show, day and night with values 0 through 3.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public enum DESpictureStatus
	{
		idle,
		show,
		day,
		night
	}
}
