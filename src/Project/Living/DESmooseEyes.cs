namespace landaRia.Project.Living {
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	/// <summary>
	/// <c>DESmooseEyes</c> controls the random winking of the drummer's eyes.
	/// </summary>
	public class DESmooseEyes : DESfigureAnim {
		/// <summary>
		/// Sets the sprites for left and right eyes.
		/// </summary>
		private enum DESmooseEyesSprites {
			closedL, closedR, openL, openR
		}
		/// <summary>
		/// Configures this animation on initialisation.
		/// </summary>
		protected override void Init() {
			// The eyes start open, so a hidden or paused figure never shows them closed.
			GetSprite().
				SetEnum<DESmooseEyesSprites>().
				SetDisplay(
					DESmooseEyesSprites.openL,
					DESmooseEyesSprites.openR
				);
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;
			// The queue repeats without end (-1): after a random 3 to 7 seconds the eyes close,
			// and 0.25 seconds later they open again.
			GetInvoke().
				SetQueue(-1).
				SetRandom(3f, 7f, DESmanagerNames.close).
				SetDelay(0.25f, DESmanagerNames.open).
				OnDelayEvent += OnDelay;
		}
		/// <summary>
		/// Starts the animation.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnShow(DESevent eventObject) {
			// Starting at the open step makes the first close come after a random wait instead of
			// at once.
			GetInvoke().
				SetTrigger(DESmanagerNames.open).
					SetStart();
		}
		/// <summary>
		/// Stops the animation.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnHide(DESevent eventObject) {
			GetInvoke().
				SetTrigger(DESmanagerNames.close).
					SetPause();
		}
		/// <summary>
		/// Controls when and which sprites to display.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnDelay(DESevent<DESinvoke> eventObject) {
			// Any queue value other than open closes both eyes.
			if(eventObject.target.IsValue(DESmanagerNames.open)) {
				  GetSprite().
				  	SetDisplay(
				  	DESmooseEyesSprites.openL,
				  	DESmooseEyesSprites.openR
				  );
			} else {
				  GetSprite().
				  	SetDisplay(
				  	DESmooseEyesSprites.closedL,
				  	DESmooseEyesSprites.closedR
				  );
			}
		}
	}
}
