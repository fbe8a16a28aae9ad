/*
 * Animates the baby's eyes with two timers. A repeating tween shakes the pupil after random
 * delays. A queued invoke carries closed with a random 3 to 7 delay and open with a 0.25 delay,
 * and OnDelay displays whichever sprite value the current step carries. Idle starts both timers.
 * Walk and run pause them, with walk reopening the eyes and run hiding the sprite.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Core;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public class DESbabyEyes : DESfigureAnim
	{
		private enum DESbabyEyesSprites { closed, open }

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESbabyEyesSprites>();
			
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;
			
			GetTween()
				.SetState()
				.SetRepeat()
				.SetProp().SetTrans("pupil").SetDelay(2, 7).SetDuration(0.04F, 1.5F)
					.SetListen(DEStweenListen.Shake(0.09F));
			
			GetInvoke()
				.SetQueue()
				.SetRandom(3, 7, DESbabyEyesSprites.closed)
				.SetDelay(0.25F, DESbabyEyesSprites.open)
				.OnDelayEvent += OnDelay;
				
			// Caches the pupil position so that walk and OnHide can undo the displacement left by
			// the shake tween.
			DEScache.Position(DEScacheType.save, GetTrans("pupil"));
		}
		
		private void OnStatus(DESevent eventObject)
		{
			DESbabyStatus getStatus = GetStatus().GetValue<DESbabyStatus>();
			if (getStatus == DESbabyStatus.idle)
			{
				GetSprite().SetDisplay(DESbabyEyesSprites.open);
				GetInvoke().SetStart();
				GetTween().SetStart();
			}
			else if (getStatus == DESbabyStatus.walk)
			{
				DEScache.Position(DEScacheType.restore, GetTrans("pupil"));
				GetSprite().SetDisplay(DESbabyEyesSprites.open);
				GetInvoke().SetPause();
				GetTween().SetPause();
			}
			else if (getStatus == DESbabyStatus.run)
			{
				GetSprite().SetHide();
				GetInvoke().SetPause();
				GetTween().SetPause();
			}
		}
		
		private void OnShow(DESevent eventObject)
		{
			GetInvoke().SetTrigger(DESbabyEyesSprites.open).SetStart();
		}
		
		private void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
			// Hiding leaves the eyes closed, and OnShow triggers open before restarting the
			// invoke.
			GetInvoke().SetTrigger(DESbabyEyesSprites.closed).SetPause();
			DEScache.Position(DEScacheType.restore, GetTrans("pupil"));
		}
		
		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			GetSprite().SetDisplay(eventObject.target.GetValue());
		}
	}
}
