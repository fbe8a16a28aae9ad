/*
 * Keys mirror octopus events; OnManager is the only member, with value 0.
 */
using UnityEngine;

namespace landaRia.Project.Bath
{
	public enum DESmirrorOctopusEvents
	{
		OnManager
	}
}
