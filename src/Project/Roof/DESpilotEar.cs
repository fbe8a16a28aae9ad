/*
 * Flicks the pilot's ear while the room's fan plays, following the fan's status instead of its
 * own. The play state repeats endlessly, easing to a random Z angle between -45 and -25 degrees
 * each step. The restore state eases back to 0. Hiding pauses the tween and snaps the rotation to
 * 0.
 */
using System;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	public class DESpilotEar : DESfigureAnim
	{
		/// <summary>
		/// Shared by every ear instance and created only once.
		/// </summary>
		private static DESeasingMethod easingQuadOut;

		protected override void Init()
		{
			this.GetRoom().GetFigure<DESfan>().GetStatus().OnStatusEvent += this.OnStatus;
			this.GetFigure().OnHideEvent += this.OnHide;
			// SetRepeat(-1) is applied both before and after SetProp, so the endless repeat is set
			// on each.
			DEStween tween = this.GetTween().SetState(DEStweenNames.play).SetDuration(10f).SetRepeat(-1).SetProp(0.2f).SetRepeat(-1);
			if (DESpilotEar.easingQuadOut == null)
			{
				DESpilotEar.easingQuadOut = new DESeasingMethod(DESeasing.QuadOut);
			}
			tween.SetEase(DESpilotEar.easingQuadOut).SetListen(DEStweenListen.Random(DEStweenValue.rotZ, -45f, -25f)).SetState(DEStweenNames.restore).SetProp(1f).SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 0f));
		}
		private void OnStatus(DESevent<DESstatus> eventObject)
		{
			DESfanStatus fanStatus = eventObject.target.GetValue<DESfanStatus>();
			if (fanStatus == DESfanStatus.idle)
			{
				this.GetTween().SetSelect(new Enum[]
				{
					DEStweenNames.restore
				}).SetStart();
				return;
			}
			// Fan statuses other than idle and play leave whichever state is running untouched.
			if (fanStatus != DESfanStatus.play)
			{
				return;
			}
			this.GetTween().SetSelect(new Enum[]
			{
				DEStweenNames.play
			}).SetStart();
		}
		private void OnHide(DESevent eventObject)
		{
			this.GetTween().SetPause();
			base.transform.RotationZ(0f, false);
		}
	}
}
