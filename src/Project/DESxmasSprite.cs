using UnityEngine;

namespace landaRia.Project {
	/// <summary>
	/// Keeps the object only when the festive flag equals xmasOnly; false gives an object shown
	/// only outside festive mode.
	/// </summary>
	[ExecuteInEditMode]
	public class DESxmasSprite : MonoBehaviour {
#region Переменные
		// новогодний вид
		public bool xmasOnly = true;
#endregion

#region Builder
		// constructor - called by Unity
		public DESxmasSprite() {
		}
#endregion

#region Методы Unity
		// on awake
		protected void Awake() {
			// Checked only while playing, so both variants stay visible in the editor.
			if (Application.isPlaying && DEShouse.xmas != xmasOnly) {
				// destroy object
				Destroy(gameObject);

				return;
			}
		}
#endregion
	}
}
