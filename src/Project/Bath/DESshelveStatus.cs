/*
 * Lists shelve statuses idle, fall and reset with values 0, 1 and 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public enum DESshelveStatus
	{
		idle,
		fall,
		reset
	}
}
