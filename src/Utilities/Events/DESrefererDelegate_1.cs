/*
 * Declares the generic handler signature that receives a DESreferer<T> and returns no value.
 */
using UnityEngine;

namespace landaRia.Utilities.Events
{
	public delegate void DESrefererDelegate<T>(DESreferer<T> eventObject);
}
