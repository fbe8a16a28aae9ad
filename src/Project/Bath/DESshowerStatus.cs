/*
 * Lists shower statuses idle, rain and fade, implicitly numbered 0 through 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public enum DESshowerStatus
	{
		idle,
		rain,
		fade
	}
}
