/*
 * Lists tween kinds anim, state, time and prop, implicitly numbered 0 to 3.
 */
using UnityEngine;

namespace landaRia.Utilities.Tween
{
	public enum DEStweenTypes
	{
		anim,
		state,
		time,
		prop
	}
}
