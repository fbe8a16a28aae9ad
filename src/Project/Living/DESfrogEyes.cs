/*
 * Makes the frog's eyes blink while it sits, and hides them while it jumps. The invoke queue
 * alternates the closed and open sprites: closed after a random 3 to 7 seconds, then open 0.25
 * seconds later. OnDelay shows whichever sprite the queue delivers. Status changes and figure show
 * or hide events restart or pause that queue.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public class  DESfrogEyes : DESfigureAnim
	{
		private enum DESfrogEyesSprites { open, closed }

		#region
		/* PUBLIC */

		public DESfrogEyes()
		{

		}

		protected override void Init()
		{
			// get status

			GetStatus().OnStatusEvent += OnStatus;

			// set eyes sprites

			GetSprite()
			.SetEnum <DESfrogEyesSprites>();

			// set conflict

			GetFigure <DESfrog>().GetSprite().SetConflict(GetSprite());
			
			// check figure

			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			// set invoke

			GetInvoke()
			.SetQueue(-1)
			.SetRandom(3, 7, DESfrogEyesSprites.closed)
			.SetDelay(0.25f, DESfrogEyesSprites.open)
			.OnDelayEvent += OnDelay;
		}

		#endregion
		/* PRIVATE */

		private void OnStatus(DESevent eventObject)
		{
			// get status

			DESfrogStatus value = GetStatus().GetValue <DESfrogStatus>();

			if (value == DESfrogStatus.idle)
			{
				// Back to sitting, the blink cycle restarts from the open step.
				GetInvoke().SetTrigger(DESfrogEyesSprites.open).SetStart();
			}
			else
			{
				GetInvoke().SetPause();
				// During a jump the eyes are hidden, leaving the frog's jump sprite alone.
				GetSprite().SetHide();
			}
		}

		private void OnShow(DESevent eventObject)
		{
			GetInvoke().SetTrigger(DESfrogEyesSprites.open).SetStart();
		}

		private void OnHide(DESevent eventObject)
		{
			// Sets the closed step before pausing, so hiding does not leave a pending step to
			// fire.
			GetInvoke().SetTrigger(DESfrogEyesSprites.closed).SetPause();
		}

		private void OnDelay(DESevent <DESinvoke> eventObject)
		{
			GetSprite().SetDisplay(eventObject.target.GetValue());
		}
	}
}
