/*
 * Names thirty-one tween keys, from none at 0 through velocity at 30; show, play, hide, idle,
 * walk, run and sprint share names with DESstateID but not numbers, so a numeric cast between them
 * does not keep the name.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Utilities.Tween
{
	public enum DEStweenNames
	{
		none,
		up,
		down,
		vertical,
		left,
		right,
		middle,
		both,
		horizontal,
		next,
		back,
		forth,
		show,
		play,
		hide,
		idle,
		walk,
		run,
		sprint,
		loop,
		sync,
		random,
		shuffle,
		move,
		path,
		blend,
		restore,
		color,
		alpha,
		volume,
		velocity
	}
}
