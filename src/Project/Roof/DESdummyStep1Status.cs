/*
 * Gives the dummy step one status two values: idle is 0 and the default, play is 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESdummyStep1Status
	{
		idle,
		play
	}
}
