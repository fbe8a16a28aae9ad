/*
 * Lists sink statuses idle, flow, bubbles and drain, implicitly numbered 0 to 3.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public enum DESsinkStatus
	{
		idle,
		flow,
		bubbles,
		drain
	}
}
