/*
 * Gives the intro eye states two values: closed is 0 and the default, open is 1.
 */
using UnityEngine;

namespace landaRia.Project.Preload
{
	public enum DESintroEyes
	{
		closed,
		open
	}
}
