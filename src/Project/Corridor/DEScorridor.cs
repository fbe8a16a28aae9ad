/*
 * Declares a corridor room that adds nothing to DESroom.
 */
using UnityEngine;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Events;

namespace landaRia.Project.Corridor
{
	public class DEScorridor : DESroom
	{
	}
}
