/*
 * Lists duck statuses from none at 0, the default, to xmas at 4.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public enum DESduckStatus
	{
		none,
		salto,
		moo,
		dive,
		xmas
	}
}
