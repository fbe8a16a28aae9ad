namespace landaRia.Project.Living {
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	/// <summary>
	/// <c>DESmooseHead</c> animates the moose drummer's head according to
	/// their current status.
	/// </summary>
	public class DESmooseHead : DESfigureAnim {
		/// <summary>
		/// Configures this animation on initialisation.
		/// </summary>
		protected override void Init() {
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnHideEvent += OnHide;
		}
		/// <summary>
		/// Switches between idle, walk and run animations.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnStatus(DESevent eventObject) {
			// Show and hide leave the head animation unchanged; hide is handled by OnHide, which
			// turns the animator off.
			DESmooseStatus statusType = GetStatus().GetValue<DESmooseStatus>();
			if(statusType == DESmooseStatus.idle) {
				GetMecanim().SetState(DESstateID.idle).SetFade(0.5f).SetPlay();
			} else if(statusType == DESmooseStatus.step01) {
				GetMecanim().SetState(DESstateID.walk).SetFade(0.1f).SetPlay();
			} else if(statusType == DESmooseStatus.step02) {
				// The one second fade blends walk into run slowly, matching the body's run fade in
				// DESmooseDrummer.
				GetMecanim().SetState(DESstateID.run).SetFade(1f).SetPlay();
			}	
		}
		/// <summary>
		/// Stops animation on hide.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnHide(DESevent eventObject) {
			GetMecanim().SetNone();
		}
	}
}
