/*
 * Gives the dragon status two values: idle is 0 and the default, fire is 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESdragonStatus
	{
		idle,
		fire
	}
}
