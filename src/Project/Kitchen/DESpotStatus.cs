/*
 * Lists pot statuses idle, play, open and restore with values 0 to 3.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESpotStatus
	{
		idle,
		play,
		open,
		restore
	}
}
