/*
 * Names twenty-two manager keys, from random at 0 through status at 21; inserting a member
 * renumbers every later one.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Utilities.Manager
{
	public enum DESmanagerNames
	{
		random,
		trigger,
		repeat,
		slow,
		fast,
		move,
		follow,
		open,
		close,
		next,
		reset,
		value,
		start,
		play,
		pause,
		stop,
		wait,
		loop,
		fading,
		audio,
		camera,
		status
	}
}
