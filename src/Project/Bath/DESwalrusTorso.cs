/*
 * Ties the torso animator's playback speed to status: 1 at idle, 2 at step01 and 4 at step02.
 * Showing plays the idle state, and hiding sets the mecanim to none.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public class DESwalrusTorso : DESfigureAnim
	{
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;
		}
		
		private void OnStatus(DESevent eventObject)
		{
			DESwalrusStatus getStatus = GetStatus().GetValue<DESwalrusStatus>();
			if (getStatus == DESwalrusStatus.idle)
			{
				GetMecanim().GetAnimator().speed = 1;
			}
			else if (getStatus == DESwalrusStatus.step01)
			{
				GetMecanim().GetAnimator().speed = 2;
			}
			else if (getStatus == DESwalrusStatus.step02)
			{
				GetMecanim().GetAnimator().speed = 4;
			}
		}

		private void OnShow(DESevent eventObject)
		{
			GetMecanim().SetState(DESstateID.idle).SetPlay();
		}
		
		private void OnHide(DESevent eventObject)
		{
			GetMecanim().SetNone();
		}
	}
}
