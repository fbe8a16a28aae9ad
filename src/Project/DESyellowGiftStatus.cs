/*
 * Gives the yellow gift status two values: idle is 0 and the default, play is 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project
{
	public enum DESyellowGiftStatus
	{
		idle,
		play
	}
}
