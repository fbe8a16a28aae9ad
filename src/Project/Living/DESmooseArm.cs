namespace landaRia.Project.Living {
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	/// <summary>
	/// <c>DESmooseArm</c> animates the moose drummer's arms and tail.
	/// </summary>
	public class DESmooseArm : DESfigureAnim {
		/// <summary>
		/// Sets the movement for arms and tail.
		/// </summary>
		private enum DESmooseStick {
			left, right, tail
		}
		/// <summary>
		/// Determines which arm is playing next.
		/// </summary>
		private bool handSwitch;
		/// <summary>
		/// Configures this animation on initialisation.
		/// </summary>
		protected override void Init() {
			// Each tween is three steps of 0.05, 0.05 and 0.1 seconds, so one hit lasts 0.2
			// seconds.
			GetFigure().OnHideEvent += OnHide;
			// left arm: hit, swipe up and down
			GetTween(DESmooseStick.left).
				SetTrans("moose_mouseArmL").
				SetProp(0.05f).SetListen(DEStweenListen.Change(
					DEStweenValue.rotZ, 15f, 15f
				)).
				SetProp(0.05f).SetListen(DEStweenListen.Change(
					DEStweenValue.rotZ, -30f, 30f
				)).
				SetProp(0.1f).SetListen(DEStweenListen.Change(
					DEStweenValue.rotZ, 10f, 0f
				));
			// right arm: hit, swipe up and down
			GetTween(DESmooseStick.right).
				SetTrans("moose_mouseArmR").
				SetProp(0.05f).SetListen(DEStweenListen.Change(
					DEStweenValue.rotZ, 15f, 25f
				)).
				SetProp(0.05f).SetListen(DEStweenListen.Change(
					DEStweenValue.rotZ, -30f, 40f
				)).
				SetProp(0.1f).SetListen(DEStweenListen.Change(
					DEStweenValue.rotZ, 10f, 10f
				));
			// tail: up and down
			GetTween(DESmooseStick.tail).
				SetTrans("moose_mouseTail").
				SetProp(0.05f).SetListen(DEStweenListen.Change(
					DEStweenValue.rotZ, -5f, -5f
				)).
				SetProp(0.05f).SetListen(DEStweenListen.Change(
					DEStweenValue.rotZ, 35f, -10f
				)).
				SetProp(0.1f).SetListen(DEStweenListen.Change(
					DEStweenValue.rotZ, -20f, 25f
				));
			// event handling
			GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
		}
		/// <summary>
		/// Stops drum stick movement.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnHide(DESevent eventObject) {
			// All three tweens pause on hide, so no stick or tail keeps moving on a hidden figure.
			GetTween(DESmooseStick.left).SetPause();
			GetTween(DESmooseStick.right).SetPause();
			GetTween(DESmooseStick.tail).SetPause();
		}
		/// <summary>
		/// Animates hit move to match an audio amplitude value.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnValue(DESevent< landaRia.Utilities.Audio.DESplugin> eventObject) {
			// determines animation according to value.
			float drumValue = eventObject.target.GetValue();
			// Values below 0.5 alternate the arms, so two quiet beats in a row play left then
			// right; 0.5 and above swing only the tail.
			if(drumValue < 0.5) {
				// toggle hand switch and set drum stick movement
				handSwitch = !handSwitch;
				// handSwitch starts false, so the first low value flips it to true and plays the
				// left arm.
				GetTween(handSwitch ? DESmooseStick.left : DESmooseStick.right).SetStart();
			} else {
				// swipe the tail on higher values
				GetTween(DESmooseStick.tail).SetStart();
			}
		}
	}
}
