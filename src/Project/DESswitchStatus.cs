/*
 * Gives the switch status two values: idle holds 0 and is the default, play holds 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project
{
	public enum DESswitchStatus
	{
		idle,
		play
	}
}
