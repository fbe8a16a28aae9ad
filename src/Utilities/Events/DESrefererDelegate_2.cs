/*
 * Declares the two-parameter generic handler that takes a DESreferer<T, R> and returns nothing.
 */
using UnityEngine;

namespace landaRia.Utilities.Events
{
	public delegate void DESrefererDelegate<T, R>(DESreferer<T, R> eventObject);
}
