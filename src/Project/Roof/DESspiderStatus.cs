/*
 * Lists spider statuses idle, play and tarzan with values 0, 1 and 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESspiderStatus
	{
		idle,
		play,
		tarzan
	}
}
