/*
 * Keys walrus events; the lone member, OnManager, has value 0.
 */
using UnityEngine;

namespace landaRia.Project.Bath
{
	public enum DESwalrusEvents
	{
		OnManager
	}
}
