/*
 * Names invoke keys invokeA through invokeD, implicitly valued 0 to 3.
 */
using UnityEngine;

using landaRia.Utilities.Manager;

namespace landaRia.Utilities.Manager
{
	public enum DESinvokeNames
	{
		invokeA,
		invokeB,
		invokeC,
		invokeD
	}
}
