/*
 * Names the slider sides: left is 0 and the default, right is 1.
 */
using UnityEngine;

namespace landaRia.System.Client
{
	public enum DESsliderPosition
	{
		left,
		right
	}
}
