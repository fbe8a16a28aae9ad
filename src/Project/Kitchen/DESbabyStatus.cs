/*
 * Lists kitchen baby statuses idle, walk and run, implicitly numbered 0 to 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESbabyStatus
	{
		idle,
		walk,
		run
	}
}
