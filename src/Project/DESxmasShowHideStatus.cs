using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project
{
	/// <summary>
	/// idle is zero; hide is 1 and show is 2, keep this order: SetNext steps from hide to show.
	/// </summary>
	public enum DESxmasShowHideStatus
	{
		idle,
		hide,
		show
	}
}
