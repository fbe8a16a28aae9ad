using UnityEngine;

namespace landaRia.Utilities.Core
{
	/// <summary>
	/// Any method taking four floats and returning a float fits this delegate.
	/// Shared signature: s is the start value, c the total change, f the elapsed time and t the
	/// duration; f == 0 gives s and f == t gives s + c for most curves.
	/// </summary>
	public delegate float DESeasingMethod(float s, float c, float f, float t);
}
