/*
 * Lists window statuses: idle at 0 is the default, then step01 at 1 and step02 at 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESwindowStatus
	{
		idle,
		step01,
		step02
	}
}
