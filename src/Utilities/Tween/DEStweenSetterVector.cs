/*
 * Declares a setter signature that takes an iDEStweenCalc and the new Vector3 value.
 */
using UnityEngine;

namespace landaRia.Utilities.Tween
{
	public delegate void DEStweenSetterVector(iDEStweenCalc calcObject, Vector3 newValue);	
}
