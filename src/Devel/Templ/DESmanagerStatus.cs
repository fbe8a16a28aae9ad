/*
 * Lists three status values, stateA to stateC, implicitly numbered 0, 1 and 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Devel.Templ
{
	public enum DESmanagerStatus
	{
		stateA,
		stateB,
		stateC
	}
}
