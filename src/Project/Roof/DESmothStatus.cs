/*
 * Gives the moth status two values: idle is 0 and the default, fly is 1.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESmothStatus
	{
		idle,
		fly
	}
}
