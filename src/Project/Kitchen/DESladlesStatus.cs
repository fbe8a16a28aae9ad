/*
 * Gives the ladles status two values: idle is 0 and the default, play is 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESladlesStatus
	{
		idle,
		play
	}
}
