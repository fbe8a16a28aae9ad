/*
 * Lists crockery statuses idle, shake and restore with values 0, 1 and 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DEScrockeryStatus
	{
		idle,
		shake,
		restore
	}
}
