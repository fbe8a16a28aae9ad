/*
 * Lists hole levels fly, swim and dive with implicit values 0, 1 and 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public enum DESholeLevel
	{
		fly,
		swim,
		dive
	}
}
