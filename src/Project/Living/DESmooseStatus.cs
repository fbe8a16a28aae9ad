/*
 * Lists moose statuses from idle at 0 through hide at 4, with step01 and step02 between show and
 * hide.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public enum DESmooseStatus
	{
		idle,
		show,
		step01,
		step02,
		hide
	}
}
