/*
 * Lists hole statuses: none is 0 and the default, then boat, fish and island.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public enum DESholeStatus
	{
		none,
		boat,
		fish,
		island
	}
}
