/*
 * Lists dummy step two statuses: idle is 0, step01 is 1, step02 is 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESdummyStep2Status
	{
		idle,
		step01,
		step02
	}
}
