/*
 * Gives the intro status two values: idle is 0 and the default, play is 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Preload
{
	public enum DESintroStatus
	{
		idle,
		play
	}
}
