/*
 * Gives the flush status two values: idle is 0 and the default, force is 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public enum DESflushStatus
	{
		idle,
		force
	}
}
