/*
 * Lists ghost statuses idle, step01 and step02 with implicit values 0 to 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESghostStatus
	{
		idle,
		step01,
		step02
	}
}
