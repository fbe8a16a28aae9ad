/*
 * Extends Vector3 with point mirroring and an unclamped Lerp, which can extrapolate beyond v2.
 */
using UnityEngine;

namespace landaRia.Utilities.Core
{
	public static class DESvector
	{
		/// <summary>
		/// Calculate Mirror of point
		/// </summary>
		public static Vector3 Mirror(this Vector3 v1, Vector3 v2, Vector3 v3)
		{
			var d12 = Vector3.Distance(v1, v2);
			var d23 = Vector3.Distance(v2, v3);
			// For |v1v2| = 2 and |v2v3| = 1, m is 0.5, so the result lies 1 unit past v2 on the
			// line from v1.
			var m = d23 / d12;
			return Lerp(v1, v2, 1 + m);
		}

		/// <summary>
		/// Lerp between vectors
		/// </summary>
		public static Vector3 Lerp(Vector3 v1, Vector3 v2, float value)
		{
			var v3 = new Vector3();
			v3.x = v1.x + (v2.x - v1.x) * value;
			v3.y = v1.y + (v2.y - v1.y) * value;
			v3.z = v1.z + (v2.z - v1.z) * value;
			return v3;
		}
	}
}
