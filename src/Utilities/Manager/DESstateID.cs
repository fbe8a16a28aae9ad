/*
 * Lists eight state IDs, from none at 0 through sprint at 7; none is the default.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Utilities.Manager
{
	public enum DESstateID
	{
		none,
		show,
		play,
		hide,
		idle,
		walk,
		run,
		sprint
	}
}
