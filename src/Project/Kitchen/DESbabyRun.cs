/*
 * Bobs and tilts the head-down sprite while the baby runs, and returns the status to idle when the
 * figure's audio ends. The tween starts at run and pauses at idle. It moves the sprite toward posY
 * 0.4, then tilts it four times to between -35 and -20 on rotZ, then once to between 0 and 15.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Audio;

namespace landaRia.Project.Kitchen
{
	public class DESbabyRun : DESfigureAnim
	{
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().GetAudio().OnEndEvent += OnEnd;
			
			GetTween()
				.SetRepeat()
				.SetTrans("baby_headDown")
				.SetTime().SetProp()
				.SetLoop(0)
				.SetDuration(0.3F, 0.5F).SetDelay(0.2F, 0.4F)
					.SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.4F))
				.SetTime().SetRepeat(4).SetProp()
					.SetDuration(0.1F, 0.2F).SetListen(DEStweenListen.Random(DEStweenValue.rotZ, -35, -20))
				.SetProp()
					.SetDuration(0.1F, 0.2F).SetListen(DEStweenListen.Random(DEStweenValue.rotZ, 0, 15));
		}
		
		private void OnStatus(DESevent eventObject)
		{
			DESbabyStatus getStatus = GetStatus().GetValue<DESbabyStatus>();
			if (getStatus == DESbabyStatus.idle)
			{
				GetTween().SetPause();
			}
			else if (getStatus == DESbabyStatus.run)
			{
				GetTween().SetStart();
			}
		}

		private void OnEnd(DESevent eventObject)
		{
			// This is what ends a run, because DESbaby's touch handler only starts one from idle.
			GetStatus().SetValue(DESbabyStatus.idle);
		}
	}
}
