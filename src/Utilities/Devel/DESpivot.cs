using UnityEngine;

namespace landaRia.Utilities.Devel {
	/// <summary>
	/// 
	/// Pivot sprite (2d) or gameObject (3d)
	/// 
	/// </summary>
	public class DESpivot : MonoBehaviour {
		#region Settings
		public Color gizmosColor = Color.red;
		[Range (0.05f, 1f)]
		public float sphereRadius = 0.2f;
		#endregion

		void OnDrawGizmos () {
			Gizmos.color = gizmosColor;
			// Marks the transform position, which is the pivot, with a wire sphere.
			Gizmos.DrawWireSphere (transform.position, sphereRadius);
		}
	}
}
