using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project
{
	/// <summary>
	/// idle is zero; show is 1 and hide is 2, keep this order.
	/// </summary>
	public enum DESxmasShowHideStatus
	{
		idle,
		show,
		hide
	}
}
