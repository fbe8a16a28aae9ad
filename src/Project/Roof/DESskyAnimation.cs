/*
 * Keys sky animations idle, clean and knock, numbered 0 through 2.
 */
using UnityEngine;

namespace landaRia.Project.Roof
{
	public enum DESskyAnimation
	{
		idle,
		clean,
		knock
	}
}
