/*
 * Keys the hourglass sprites: progress_hourglass_top is 0, progress_hourglass_bottom is 1.
 */
using UnityEngine;

namespace landaRia.Project.Preload
{
	public enum DESwaitSprites
	{
		progress_hourglass_top,
		progress_hourglass_bottom
	}
}
