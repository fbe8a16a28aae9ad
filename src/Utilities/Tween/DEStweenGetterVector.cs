/*
 * Declares a getter that reads a Vector3 from an iDEStweenCalc; its nullable result lets it return
 * no value.
 */
using UnityEngine;

namespace landaRia.Utilities.Tween
{
	public delegate Vector3? DEStweenGetterVector(iDEStweenCalc calcObject);	
}
