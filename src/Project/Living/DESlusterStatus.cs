/*
 * Lists luster statuses: idle is 0, then bell, gramophone and trumpet at 1 to 3.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public enum DESlusterStatus
	{
		idle,
		bell,
		gramophone,
		trumpet
	}
}
