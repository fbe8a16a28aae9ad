/*
 * Declares a getter that reads a float from an iDEStweenCalc; its nullable result lets it return
 * no value.
 */
using UnityEngine;

namespace landaRia.Utilities.Tween
{
	public delegate float? DEStweenGetterFloat(iDEStweenCalc calcObject);	
}
