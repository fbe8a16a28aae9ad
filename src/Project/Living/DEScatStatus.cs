/*
 * Lists cat statuses: idle is 0 and the default, step01 is 1, step02 is 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public enum DEScatStatus
	{
		idle,
		step01,
		step02
	}
}
