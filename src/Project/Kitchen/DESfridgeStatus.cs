/*
 * Lists fridge statuses idle, cow, hen and close, implicitly valued 0 to 3.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESfridgeStatus
	{
		idle,
		cow,
		hen,
		close
	}
}
