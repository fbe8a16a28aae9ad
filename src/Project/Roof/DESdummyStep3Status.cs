/*
 * Lists dummy step three statuses: idle is 0, then step01 to step03 at 1 to 3.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESdummyStep3Status
	{
		idle,
		step01,
		step02,
		step03
	}
}
