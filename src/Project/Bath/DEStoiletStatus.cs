/*
 * Lists five toilet statuses, from idle at 0 through restore at 4, in declared order.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public enum DEStoiletStatus
	{
		idle,
		show,
		play,
		flush,
		restore
	}
}
