/*
 * Lists seven balloon statuses, from idle at 0 through restore at 6, in declared order.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESballoonStatus
	{
		idle,
		blind,
		corpus,
		fly,
		fire,
		back,
		restore
	}
}
