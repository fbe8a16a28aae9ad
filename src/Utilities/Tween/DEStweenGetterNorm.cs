/*
 * Declares a parameterless getter that returns a plain float and takes no calculator argument.
 */
using UnityEngine;

namespace landaRia.Utilities.Tween
{
	public delegate float DEStweenGetterNorm();	
}
