using UnityEngine;

namespace landaRia.Project {
	/// <summary>
	/// Edit mode skips every override below, so the object stays visible for layout in the editor
	/// whatever the festive flag is.
	/// </summary>
	[ExecuteInEditMode]
	public class DESxmas : DESfigure {
#region Builder
		// constructor - called by Unity
		public DESxmas() {
		}
#endregion

#region Реализация методов базового класса
		// on awake
		protected override void Awake() {
			if (Application.isPlaying) {
				// Outside festive mode the object is destroyed before base Awake runs, so nothing
				// of it registers.
				if (!DEShouse.xmas) {
					// destroy object
					Destroy(gameObject);

					return;
				}
				// inherited
				base.Awake();
			}
		}

		// on start
		protected override void Start() {
			// Destroy only takes effect at frame end, so Start, Pre and Post repeat the check to
			// keep base logic from running on a doomed object.
			if (Application.isPlaying && DEShouse.xmas) {
				// inherited
				base.Start();
			}
		}

		// on pre
		protected override void Pre() {
			if (Application.isPlaying && DEShouse.xmas) {
				// inherited
				base.Pre();
			}
		}

		// on post
		protected override void Post() {
			if (Application.isPlaying && DEShouse.xmas) {
				// inherited
				base.Post();
			}
		}
#endregion
	}
}
