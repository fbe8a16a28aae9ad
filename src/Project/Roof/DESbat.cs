/*
 * Runs the bat's touch cycle through the shared DESbatStatus. A touch in idle advances the status.
 * When the bat's audio ends in play, a 0.1 second delay sets close; when it ends in any other
 * status, the bat returns to idle. Show and hide start and pause an endless sway tween, and a
 * switch cancels a pending close.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project.Roof
{
	/// <seealso cref="landaRia.Project.Roof.DESfigure" />
	public class DESbat : DESfigure
	{
		protected override void Init()
		{
			this.OnTouchEvent += this.OnTouch;
			this.GetStatus().SetEnum<DESbatStatus>();
			this.OnShowEvent += this.OnShow;
			this.OnHideEvent += this.OnHide;
			this.OnSwitchEvent += this.OnSwitch;
			this.GetAudio().OnEndEvent += this.OnEnd;
			// Endless sway of the "position" transform on Z, using the values 1 and -3 over 0.375
			// second loops.
			this.GetTween().SetTrans("position").SetRepeat(-1).SetProp(6f).SetLoop(0.375f).SetListen(new iDEStweenCalc[] { DEStweenListen.Target(DEStweenValue.rotZ, 1f, -3f) });
			this.GetInvoke().SetDelay(0.1f).OnDelayEvent += this.OnDelay;
		}
		/// <param name="eventObject">The event object.</param>
		private void OnTouch(DESevent eventObject)
		{
			if (this.GetStatus().IsValue(DESbatStatus.idle) == true)
			{
				this.GetStatus().SetNext();
			}
		}
		/// <param name="eventObject">The event object.</param>
		private void OnShow(DESevent eventObject)
		{
			this.GetTween().SetStart();
		}
		/// <param name="eventObject">The event object.</param>
		private void OnHide(DESevent eventObject)
		{
			this.GetTween().SetPause();
		}
		/// <param name="eventObject">The event object.</param>
		private void OnSwitch(DESevent eventObject)
		{
			this.GetInvoke().SetPause();
		}
		/// <param name="eventObject">The event object.</param>
		private void OnEnd(DESevent eventObject)
		{
			// The torso plays its garment track in play and track 6 on close through this same
			// audio, so ending the close sound is what brings the bat back to idle.
			if (this.GetStatus().IsValue(DESbatStatus.play) == true)
			{
				this.GetInvoke().SetStart();
				return;
			}
			this.GetStatus().SetValue(DESbatStatus.idle);
		}

		/// <param name="eventObject">The event object.</param>
		private void OnDelay(DESevent eventObject)
		{
			this.GetStatus().SetValue(DESbatStatus.close);
		}
	}
}
