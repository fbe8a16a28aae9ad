/*
 * Lists girl statuses idle, sing and whistle, numbered 0 through 2 as declared.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public enum DESgirlStatus
	{
		idle,
		sing,
		whistle
	}
}
