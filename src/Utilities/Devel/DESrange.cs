using System;
using UnityEngine;

namespace landaRia.Utilities.Devel {
	/// <summary>
	/// 
	/// Utility: view min to max of diff value
	/// 
	/// Use:
	/// private void Update() {
	/// 	DESrange.Value(myValue);
	/// }
	/// 
	/// private void OnApplicationQuit() {
	/// 	DESrange.Print();
	/// }
	/// 
	/// private void LateUpdate() {
	/// 	Vector2 range = DESrange.Result();
	/// 	Debug.Log("Range: " + range.x + " to " + range.y);
	/// }
	/// 
	/// </summary>
	public static class DESrange {
		#region Variables
		/// <summary>
		/// NaN means no value has been seen yet; Result and Print return NaN until Value has been
		/// called at least once.
		/// </summary>
		private static float minValue = float.NaN;
		private static float maxValue = float.NaN;
		private static int invokeCount;
		#endregion
		#region Methods
		/// <summary>
		/// Return results of min and max values in Vector2(minValue,maxValue)
		/// </summary>
		/// <returns>The result in Vector2(minValue,maxValue).</returns>
		public static Vector2 Result () {
			return new Vector2(minValue, maxValue);
		}

		/// <summary>
		/// Print results of min and max values in Debug.Log(paramText)
		/// </summary>
		public static void Print () {
			Debug.Log("DESrange (" + invokeCount + "x): min " + minValue + ", max " + maxValue);
		}

		/// <summary>
		/// Input float value yo find min and max values
		/// </summary>
		/// <param name="testValue">Test value.</param>
		public static void Value (float testValue) {
			invokeCount++;
			// Any comparison with NaN is false, so the IsNaN check is what lets the first value
			// set both limits.
			if (testValue < minValue || float.IsNaN(minValue)) minValue = testValue;
			if (testValue > maxValue || float.IsNaN(maxValue)) maxValue = testValue;
		}
		#endregion
	}
}
