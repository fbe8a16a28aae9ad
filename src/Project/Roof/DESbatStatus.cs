/*
 * Lists bat statuses idle, play and close with implicit values 0, 1 and 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESbatStatus
	{
		idle,
		play,
		close
	}
}
