/*
 * Blinks the walrus eyes with an invoke queue of a closed step and an open step, whose timings
 * change with the walrus status. Show starts the queue with the eyes open, hide pauses it on
 * closed, and each finished step shows its sprite.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DESwalrusEyes : DESfigureAnim
	{
		// Private Types

		private enum DESwalrusEyesSprites
		{

			open,
			closed
		}


		// Protected Methods

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;

			GetSprite().SetEnum<DESwalrusEyesSprites>();

			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			// No timings are given here; OnStatus assigns them per status.
			GetInvoke().SetQueue()
					   .SetRandom(DESwalrusEyesSprites.closed)
					   .SetDelay(DESwalrusEyesSprites.open)
					   .OnDelayEvent += OnDelay;
		}


		// Private Methods

		private void OnStatus(DESevent eventObject)
		{
			DESwalrusStatus walrusStatus = GetStatus().GetValue<DESwalrusStatus>();

			if (walrusStatus == DESwalrusStatus.idle)
			{
				// In idle the eyes close after a random 3 to 7 and reopen after 0.25.
				GetInvoke().GetQueue().GetConfig(DESwalrusEyesSprites.closed).SetRandom(3, 7);
				GetInvoke().GetQueue().GetConfig(DESwalrusEyesSprites.open).SetDelay(0.25f);
			}
			else if (walrusStatus == DESwalrusStatus.step01)
			{
				// Step01 only lengthens the open delay to 0.6 and keeps the closed range it had
				// before.
				GetInvoke().GetQueue().GetConfig(DESwalrusEyesSprites.open).SetDelay(0.6f);
			}
			else if (walrusStatus == DESwalrusStatus.step02)
			{
				// Step02 randomizes both steps, closing after 5 to 10 and reopening after 3 to 8.
				GetInvoke().GetQueue().GetConfig(DESwalrusEyesSprites.closed).SetRandom(5, 10);
				GetInvoke().GetQueue().GetConfig(DESwalrusEyesSprites.open).SetRandom(3, 8);
			}
		}


		private void OnShow(DESevent eventObject)
		{
			GetInvoke().SetTrigger(DESwalrusEyesSprites.open).SetStart();
		}


		private void OnHide(DESevent eventObject)
		{
			GetInvoke().SetTrigger(DESwalrusEyesSprites.closed).SetPause();
		}


		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			GetSprite().SetDisplay(eventObject.target.GetValue<DESwalrusEyesSprites>());
		}
	}
}
