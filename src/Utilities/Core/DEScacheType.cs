/*
 * Lists cache types save, restore, data and unset at 0 to 3, so a zeroed field reads as save, not
 * unset.
 */
using UnityEngine;

namespace landaRia.Utilities.Core
{
	public enum DEScacheType
	{
		save,
		restore,
		data,
		unset
	}
}
