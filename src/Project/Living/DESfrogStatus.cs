/*
 * Lists frog statuses idle, normal and high with implicit values 0, 1 and 2.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public enum DESfrogStatus
	{
		idle,
		normal,
		high
	}
}
