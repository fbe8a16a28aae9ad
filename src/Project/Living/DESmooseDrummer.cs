namespace landaRia.Project.Living {
	using UnityEngine;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	/// <summary>
	/// <c>DESmooseDrummer</c> animates the body of the mooseDrummer and
	/// switches between its different costumes.
	/// </summary>
	public class DESmooseDrummer : DESfigureAnim {
		/// <summary>
		/// Sets the sprites which are toggled for costumes.
		/// </summary>
		private enum DESmooseSprites {
			/// <summary>
			/// The names must match the sprite names under this figure, because SetEnum binds the
			/// sprites by these enum values.
			/// </summary>
			moose_mouseBody, moose_bongos, moose_mouseEars
		}
		/// <summary>
		/// The moose drummer's horns sprite.
		/// </summary>
		private tk2dSprite mooseHorns;
		/// <summary>
		/// Configures this animation on initialisation.
		/// </summary>
		protected override void Init() {
			// hides all sprites initially.
			GetSprite().
				SetEnum<DESmooseSprites>().
				SetHide();
			// event handling
			GetStatus().OnStatusEvent += OnStatus;
			// OnExit drives the status forward, so the show and hide states must reach an exit or
			// the moose stays in them.
			GetMecanim().OnExitEvent  += OnExit;
			// loads horns sprite.
			mooseHorns = DEStransform.Children(transform.parent, "moose_horns").GetComponent<tk2dSprite>();
		}
		/// <summary>
		/// Determines which costume is displayed.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnStatus(DESevent eventObject) {
			// The status runs show, step01, step02 and hide, then back to idle; OnExit moves show
			// to step01 and hide to idle once the animator state ends.
			DESmooseStatus statusType = GetStatus().GetValue<DESmooseStatus>();
			if(statusType == DESmooseStatus.idle) {
				GetMecanim().SetNone();
				GetSprite().SetHide();
			} else if(statusType == DESmooseStatus.show) {
				GetSprite().SetDisplay(
					DESmooseSprites.moose_mouseBody,
					DESmooseSprites.moose_mouseEars
				);
				// Horns draw at order 6 while ears are shown and drop to 0 once the full costume
				// shows in step01, so the costume can cover them.
				mooseHorns.SortingOrder = 6;
				GetMecanim().
					SetState(DESstateID.show).
					SetFade(0.05f).SetPlay();
			} else if(statusType == DESmooseStatus.step01) {
				mooseHorns.SortingOrder = 0;
				// SetShow shows every costume sprite, the bongos included, until step02 narrows it
				// to body and bongos.
				GetSprite().SetShow();
			} else if(statusType == DESmooseStatus.step02) {
				GetMecanim().
					SetState(DESstateID.run).
					SetFade(1f).SetPlay();
				GetSprite().SetDisplay(
					DESmooseSprites.moose_mouseBody,
					DESmooseSprites.moose_bongos
				);
			} else if(statusType == DESmooseStatus.hide) {
				mooseHorns.SortingOrder = 6;
				GetSprite().SetDisplay(
					DESmooseSprites.moose_mouseBody,
					DESmooseSprites.moose_mouseEars
				);
				GetMecanim().
					SetState(DESstateID.hide).
					SetFade(0.3f).SetPlay();
			}
		}
		/// <summary>
		/// Switches between states.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnExit(DESevent< DESmecanim> eventObject) {
			// Only show and hide exits move the status; the exit of the run state changes nothing.
			if(eventObject.target.IsState(DESstateID.show)) {
				GetStatus().SetValue(DESmooseStatus.step01);
			} else if(eventObject.target.IsState(DESstateID.hide)) {
				GetStatus().SetValue(DESmooseStatus.idle);
			}
		}
	}
}
