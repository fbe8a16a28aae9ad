/*
 * Lists kitchen mouse statuses from idle at 0 through lightOff at 5, in declared order.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESmouseStatus
	{
		idle,
		lightOn,
		escape,
		train,
		balloon,
		lightOff
	}
}
