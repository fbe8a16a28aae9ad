/*
 * Spins a fan rotor and fades its sound as each touch toggles the status between idle and play.
 * Play starts the spin-up, the audio, the volume fade-in and a 5 second delay that returns the fan
 * to idle. Idle runs the 6 second spin-down and the volume fade-out only when the rotor tween is
 * running. The audio stops when the volume tween exits its hide state.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Roof
{
	/// <seealso cref="landaRia.Project.Roof.DESfigure" />
	public class DESfan : DESfigure
	{
		protected override void Init()
		{
			this.OnTouchEvent += this.OnTouch;
			this.GetStatus().SetEnum<DESfanStatus>().OnStatusEvent += this.OnStatus;
			this.OnHideEvent += this.OnHide;
			this.GetInvoke().SetDelay(5f).OnDelayEvent += this.OnDelay;
			// One listener is shared by all three rotor states and adds 1080 degrees of Z rotation
			// per pass.
			DEStweenCalcFloat listen = DEStweenListen.Change(DEStweenValue.rotZ, 1080f, true);
			// Show accelerates over 0.5 s, play repeats endlessly at 1.2 s per pass, and hide
			// slows down over 6 s.
			this.GetTween().SetTrans("fan_rotor").SetState(DESstateID.show).SetProp(0.5f).SetEase(DESeasing.CircIn).SetListen(listen).SetState(DESstateID.play).SetRepeat(-1).SetProp(1.2f).SetRepeat(-1).SetListen(listen).SetState(DESstateID.hide).SetProp(6f).SetEase(DESeasing.CircOut).SetListen(listen);
			this.GetTween(DEStweenNames.volume).SetState(DESstateID.show).SetProp(0.5f).SetListen(new iDEStweenCalc[]
			{
				DEStweenListen.Volume(0f, 1f)
			}).SetState(DESstateID.hide).SetProp(0.75f).SetListen(new iDEStweenCalc[]
			{
				DEStweenListen.Volume(1f, 0f)
			}).OnExitEvent += this.OnExit;
		}
		/// <param name="eventObject">The event object.</param>
		private void OnStatus(DESevent eventObject)
		{
			DESfanStatus fanStatus = this.GetStatus().GetValue<DESfanStatus>();
			if (fanStatus == DESfanStatus.idle)
			{
				if (this.GetTween().IsRunning() == true)
				{
					this.GetTween().SetSelect(DESstateID.hide).SetStart();
					this.GetTween(DEStweenNames.volume).SetSelect(DESstateID.hide).SetStart();
				}
				// Pausing the invoke stops a pending automatic idle from firing.
				this.GetInvoke().SetPause();
				return;
			}
			if (fanStatus != DESfanStatus.play)
			{
				return;
			}
			// Example: a touch during spin-down at norm 0.3 skips the spin-up and goes straight to
			// the full-speed loop; at norm 0.7, or with the rotor stopped, show runs first and
			// then play.
			if (this.GetTween().IsRunning() == true && this.GetTween().GetNorm() < 0.5)
			{
				this.GetTween().SetSelect(DESstateID.play).SetStart();
			}
			else
			{
				this.GetTween().SetSelect(DESstateID.show, DESstateID.play).SetStart();
			}
			this.GetAudio().SetPlay();
			this.GetTween(DEStweenNames.volume).SetSelect(DESstateID.show).SetStart();
			this.GetInvoke().SetStart();
		}

		/// <param name="eventObject">The event object.</param>
		private void OnTouch(DESevent eventObject)
		{
			this.GetStatus().SetNext();
		}
		/// <param name="eventObject">The event object.</param>
		private void OnHide(DESevent eventObject)
		{
			this.GetTween().SetPause();
			this.GetTween(DEStweenNames.volume).SetPause();
		}
		/// <param name="eventObject">The event object.</param>
		private void OnExit(DESreferer<DEStween, DEStweenData> eventObject)
		{
			// Only the end of the fade-out stops the audio, so the sound is not cut off while the
			// spin-down is still fading it.
			if (eventObject.referer.IsState(DESstateID.hide) == true)
			{
				this.GetAudio().SetStop();
			}
		}
		/// <param name="eventObject">The event object.</param>
		private void OnDelay(DESevent eventObject)
		{
			this.GetStatus().SetValue(DESfanStatus.idle);
		}
	}
}
