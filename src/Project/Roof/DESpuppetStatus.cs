/*
 * Lists puppet statuses idle, wakeup and sneeze with implicit values 0, 1 and 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESpuppetStatus
	{
		idle,
		wakeup,
		sneeze
	}
}
