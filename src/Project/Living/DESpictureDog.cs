namespace landaRia.Project.Living {
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	/// <summary>
	/// <c>DESpictureDog</c> animates the dog's idle breathing movement.
	/// </summary>
	public class DESpictureDog : DESfigureAnim {
		/// <summary>
		/// Configures this object at initialisation.
		/// </summary>
		protected override void Init() {
			GetFigure().OnShowEvent  += OnShow;
			GetFigure().OnHideEvent  += OnHide;
		}
		/// <summary>
		/// Play idle state animation on show.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnShow(DESevent eventObject) {
			// Each showing restarts the idle breathing; hide turns the animator off.
			GetMecanim().
				SetState(DESstateID.idle).
				SetPlay();
		}
		/// <summary>
		/// Deactivate animator on hide.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnHide(DESevent eventObject) {
			GetMecanim().
				SetNone();
		}
	}
}
