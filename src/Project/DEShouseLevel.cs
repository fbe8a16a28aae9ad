/*
 * Lists house levels: house is 0 and room is 1, followed by houseTo at 2 and roomTo at 3.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project
{
	public enum DEShouseLevel
	{
		house,
		room,
		houseTo,
		roomTo
	}
}
