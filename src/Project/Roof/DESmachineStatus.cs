/*
 * Lists machine statuses: idle is 0, then dragon, baby, child, police and xmas at 1 to 5.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESmachineStatus
	{
		idle,
		dragon,
		baby,
		child,
		police,
		xmas
	}
}
