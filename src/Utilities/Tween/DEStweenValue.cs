/*
 * Lists nine tween value keys, from pos at 0 through move at 8; each axis key, such as posX or
 * rotZ, follows its parent key.
 */
using UnityEngine;

namespace landaRia.Utilities.Tween
{
	public enum DEStweenValue
	{
		pos,
		posX,
		posY,
		rot,
		rotZ,
		scale,
		scaleX,
		scaleY,
		move
	}
}
