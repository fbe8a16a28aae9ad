/*
 * Gives the chef status two values: idle is 0, which an unset field holds, and play is 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESchefStatus
	{
		idle,
		play
	}
}
