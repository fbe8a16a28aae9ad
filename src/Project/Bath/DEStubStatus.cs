/*
 * Lists tub statuses idle, show, step01 and step02, valued 0 through 3.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public enum DEStubStatus
	{
		idle,
		show,
		step01,
		step02
	}
}
