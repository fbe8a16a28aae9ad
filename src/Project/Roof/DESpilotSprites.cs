/*
 * Keys pilot sprites idle, pilot, astronaut and xmas, implicitly valued 0 to 3.
 */
using UnityEngine;

namespace landaRia.Project.Roof
{
	public enum DESpilotSprites
	{
		idle,
		pilot,
		astronaut,
		xmas
	}
}
