/*
 * Declares the handler signature that takes a DESreferer and returns nothing.
 */
using UnityEngine;

namespace landaRia.Utilities.Events
{
	public delegate void DESrefererDelegate(DESreferer eventObject);
}
