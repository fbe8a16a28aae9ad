/*
 * Gives the squirrel status two values: idle at 0 is the default, play is 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public enum DESsquirrelStatus
	{
		idle,
		play
	}
}
