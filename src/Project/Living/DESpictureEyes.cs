namespace landaRia.Project.Living {
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	/// <summary>
	/// <c>DESpictureEyes</c> controls the random winking of teacup eyeballs.
	/// </summary>
	public class DESpictureEyes : DESfigureAnim {
		/// <summary>
		/// Sets the eye sprites to display.
		/// </summary>
		private enum DESpictureEyesSprites {
			/// <summary>
			/// The queue values are these enum values, so OnDelay can show them directly.
			/// </summary>
			open, closed
		}
		/// <summary>
		/// Configures this object at initialisation.
		/// </summary>
		protected override void Init() {
			GetSprite().SetEnum<DESpictureEyesSprites>();
			// Without end, eyes close after a random 3 to 7 seconds and open 0.25 seconds later.
			GetInvoke().
				SetQueue(-1).
				SetRandom(3f, 7f, DESpictureEyesSprites.closed).
				SetDelay(0.25f, DESpictureEyesSprites.open).
				OnDelayEvent += OnDelay;
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;
		}
		/// <summary>
		/// Start animating.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnShow(DESevent eventObject) {
			GetInvoke().
				SetTrigger(DESpictureEyesSprites.open).SetStart();
		}
		/// <summary>
		/// Pause animating.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnHide (DESevent eventObject) {
			// Setting the closed step before pausing makes the next start count down to a blink
			// afresh.
			GetInvoke().
				SetTrigger(DESpictureEyesSprites.closed).SetPause();
		}
		/// <summary>
		/// Change sprite according to invoke queue value.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnDelay(DESevent<DESinvoke> eventObject) {
			GetSprite().SetDisplay(
				eventObject.target.GetValue()
			);
		}
	}
}
