namespace landaRia.Project.Living {
	using landaRia.Utilities.Events;
	/// <summary>
	/// <c>DESmooseGlasses</c> controls the visibility of sunglasses.
	/// </summary>
	public class DESmooseGlasses : DESfigureAnim {
		/// <summary>
		/// Define the glasses sprites to display.
		/// </summary>
		private enum DESmooseGlassSprites {
			moose_glasses, moose_elvis
		}
		/// <summary>Determines whether mouse or drummer are affected.</summary>
		public bool isMouse;
		/// <summary>
		/// Configures this animation on initialisation.
		/// </summary>
		protected override void Init() {
			GetStatus().OnStatusEvent += OnStatus;
			// The enum names must match the glasses sprite names.
			GetSprite().SetEnum<DESmooseGlassSprites>();
			// triggers possible conflicts with drummer sprites
			if(isMouse) {
				// Only the mouse copy registers a conflict with the drummer sprites, so the two
				// sets can resolve overlapping display.
				GetParent<DESmooseDrummer>().GetSprite().SetConflict(GetSprite());
			}
		}
		/// <summary>
		/// Shows glasses according to status.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnStatus(DESevent eventObject) {
			DESmooseStatus statusType = GetStatus().GetValue<DESmooseStatus>();
			// On idle the mouse keeps its plain glasses and the drummer's glasses are hidden; both
			// switch to the elvis glasses in step02.
			if(statusType == DESmooseStatus.idle) {
				if(isMouse) {
					GetSprite().SetDisplay(DESmooseGlassSprites.moose_glasses);
				} else {
					GetSprite().SetHide();
				}
			} else if(statusType == DESmooseStatus.step02) {
				GetSprite().SetDisplay(DESmooseGlassSprites.moose_elvis);
			} else if(statusType == DESmooseStatus.hide) {
				GetSprite().SetHide();
			}
		}
	}
}
