using UnityEngine;

namespace landaRia.Utilities.Core
{
	/// <summary>
	/// Any method taking four floats and returning a float fits this delegate.
	/// </summary>
	public delegate float DESeasingMethod(float s, float c, float f, float t);
}
