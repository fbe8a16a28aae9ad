/*
 * Lists pilot statuses idle, dog, pilot and astronaut at 0 to 3; pilot and astronaut sit one
 * number higher than in DESpilotSprites, so a numeric cast between the two does not keep the name.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public enum DESpilotStatus
	{
		idle,
		dog,
		pilot,
		astronaut
	}
}
