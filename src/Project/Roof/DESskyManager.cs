/*
 * Names two sky manager keys: position is 0, animation is 1.
 */
using UnityEngine;

namespace landaRia.Project.Roof
{
	public enum DESskyManager
	{
		position,
		animation
	}
}
