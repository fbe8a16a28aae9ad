/*
 * Lists sky positions left, middle, right and fly, implicitly valued 0 to 3.
 */
using UnityEngine;

namespace landaRia.Project.Roof
{
	public enum DESskyPosition
	{
		left,
		middle,
		right,
		fly
	}
}
