/*
 * Lists six clock statuses: idle at 0 and show at 1, then step01 to step04 at 2 to 5.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESclockStatus
	{
		idle,
		show,
		step01,
		step02,
		step03,
		step04
	}
}
