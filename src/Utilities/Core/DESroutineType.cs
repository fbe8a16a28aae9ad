/*
 * Lists routine types In, Out, Duration and Repeat, implicitly valued 0 to 3.
 */
using UnityEngine;

namespace landaRia.Utilities.Core
{
	public enum DESroutineType
	{
		In,
		Out,
		Duration,
		Repeat
	}
}
