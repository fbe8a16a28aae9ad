/*
 * Lists three sprite keys, stateA, stateB and stateC, numbered 0 through 2.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Events;

namespace landaRia.Devel.Templ
{
	public enum DESmanagerSprites
	{
        stateA,
		stateB,
		stateC
	}
}
