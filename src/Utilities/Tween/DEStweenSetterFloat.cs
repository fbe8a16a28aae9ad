/*
 * Declares a setter signature that takes an iDEStweenCalc and the new float value.
 */
using UnityEngine;

namespace landaRia.Utilities.Tween
{
	public delegate void DEStweenSetterFloat(iDEStweenCalc calcObject, float newValue);	
}
