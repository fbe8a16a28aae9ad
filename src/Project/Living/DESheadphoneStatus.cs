/*
 * Lists headphone statuses idle, show, mute and hide, implicitly valued 0 to 3.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public enum DESheadphoneStatus
	{
		idle,
		show,
		mute,
		hide
	}
}
