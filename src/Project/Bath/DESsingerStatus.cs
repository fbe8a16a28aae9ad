/*
 * Lists singer statuses numbered 0 to 3; idle at 0 is the default.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public enum DESsingerStatus
	{
		idle,
		foam,
		mask,
		bell
	}
}
