namespace landaRia.Project.Living {
	using UnityEngine;
	using landaRia.Utilities.Audio;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	/// <summary>
	/// <c>DESpictureFeather</c> specifies autonomous feather animations.
	/// </summary>
	public class DESpictureFeather : DESfigureAnim {
		/// <summary>
		/// The rotation calculation.
		/// </summary>
		private DEStweenCalcFloat rotCalc;
		/// <summary>Factor for clamped rotation.</summary>
		public float              rotFactor;
		/// <summary>
		/// Configures this object at initialisation.
		/// </summary>
		protected override void Init() {
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnHideEvent += OnHide;
			// Rotation on Z moves toward a target set at each event, easing over 2 seconds.
			rotCalc = DEStweenListen.Target(DEStweenValue.rotZ, 1f, true);
			GetTween().
				SetTrans("picture_feather").
				SetProp(2f).SetEase(DESeasing.QuartOut).
					SetListen(rotCalc);
			GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
			GetFigure().GetAudio().GetPlugin<DESpluginMidi>().OnNullEvent += OnNull;
		}
		/// <summary>
		/// Resets rotation on idle mode
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnStatus(DESevent eventObject) {
			if(GetStatus().IsValue(DESpictureStatus.idle)) {
				// Idle eases the feather back to 0 degrees.
				rotCalc.SetTarget().SetValue(0f);
				GetTween().SetStart();
			}
		}
		/// <summary>
		/// Stops tween on hide.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnHide(DESevent eventObject) {
			GetTween().SetPause();
		}
		/// <summary>
		/// Rotates the feather regarding the audio amplitude.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnValue(DESevent< DESplugin> eventObject) {
			float apValue = eventObject.target.GetValue();
			// An amplitude of exactly 1 is ignored outside day.
			if(GetStatus().IsValue(DESpictureStatus.day) || apValue != 1f) {
				// amplitude factor to ratio
				float rotValue = Mathf.Clamp(1f - apValue, 0.25f, 0.6f) * rotFactor;
				rotCalc.SetTarget().SetValue(rotValue);
				GetTween().SetStart();
			}
		}
		/// <summary>
		/// Rotates the feather on silence before midi plugin ends.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnNull(DESevent< DESpluginMidi> eventObject) {
			float nullValue = eventObject.target.GetNull();
			// Silence values below 0.15 are ignored; from 0.15 up the feather tips to -25 degrees.
			if(nullValue < 0.15f) {
				return;
			}
			rotCalc.SetTarget().SetValue(-25f);
			GetTween().SetStart();
		}
	}
}
