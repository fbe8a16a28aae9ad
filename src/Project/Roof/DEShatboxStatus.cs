/*
 * Lists hatbox statuses idle, show and play, numbered 0 through 2 as declared.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DEShatboxStatus
	{
		idle,
		show,
		play
	}
}
