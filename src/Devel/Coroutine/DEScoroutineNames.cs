/*
 * Names one coroutine slot, coroutineA, which has the implicit value 0.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Devel.Coroutine
{
	public enum DEScoroutineNames
	{
        coroutineA
	}
}
