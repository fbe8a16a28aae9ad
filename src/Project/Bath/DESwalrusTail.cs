using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Core;

namespace landaRia.Project.Bath
{
	public class DESwalrusTail : DESfigureAnim
	{
		private Transform walrusTail;
		
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;
			
			// Idle swings every 6 to 15 units; paused once the status leaves idle.
			GetInvoke().SetRandom(6, 15).SetRepeat().OnDelayEvent += OnDelay;
			
			walrusTail = GetTrans(0);
			// Saves the rest rotation so idle and hide can bring the tail back to it.
			DEScache.Rotation(DEScacheType.save, walrusTail);
		}
		
		private void OnStatus(DESevent eventObject)
		{
			DESwalrusStatus getStatus = GetStatus().GetValue<DESwalrusStatus>();
			if (getStatus == DESwalrusStatus.idle)
			{
				if (!GetFigure().IsHidden())
				{
					GetInvoke().SetStart();
					// At idle the tail eases back to the saved rotation over 3 units.
					GetCoroutine().SetYield(DESroutine.Euler(
						new DESeasingMethod(DESeasing.Linear), walrusTail, 
							DEScache.Rotation(DEScacheType.data, walrusTail), 3F)).SetStart();
				}
			}
			else
			{
				GetInvoke().SetPause();
				float moveSpeed = Random.Range(1F, 7F);
				// step01 swings wider, 2 to 10, than later steps, 1 to 4.
				float maxAngle = getStatus == DESwalrusStatus.step01 ? Random.Range(2F, 10F) : Random.Range(1F, 4F);
				GetCoroutine().SetYield(DESroutine.Swing(
					DESroutineType.Repeat, walrusTail, maxAngle, moveSpeed, 1F)).SetStart();
			}
		}

		private void OnShow(DESevent eventObject)
		{
			GetInvoke().SetStart();
		}

		private void OnHide(DESevent eventObject)
		{
			GetInvoke().SetPause();
			GetCoroutine().SetPause();
			DEScache.Rotation(DEScacheType.restore, walrusTail);
		}

        private void OnDelay(DESevent eventObject)
        {
			float moveSpeed = Random.Range(45F, 90F);
			float maxAngle = Random.Range(2F, 8F);
			float swingDuration = Random.Range(0.5F, 1.25F);
			// A short twitch: maxAngle is the angle (2 to 8), moveSpeed the speed (45 to 90) and
			// swingDuration the time it lasts (0.5 to 1.25), so the tail stays near its rest.
			GetCoroutine().SetYield(DESroutine.Swing(
                DESroutineType.Duration, walrusTail, maxAngle, moveSpeed, swingDuration)).SetStart();
        }
	}
}
