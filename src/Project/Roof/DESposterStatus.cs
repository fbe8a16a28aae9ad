/*
 * Gives the poster status two values: idle at 0 is the default, play is 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESposterStatus
	{
		idle,
		play
	}
}
