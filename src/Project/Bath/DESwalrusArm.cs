/*
 * Animates the walrus arm by status. Idle plays a random idle state at normal speed, and step01
 * fades into the play state at the master's normalized time. Step02 doubles the animator speed
 * without changing state. Show starts idle and hide clears the state.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DESwalrusArm : DESfigureAnim
	{
		// Protected Methods

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;

			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;
		}


		// Private Methods

		private void OnStatus(DESevent eventObject)
		{
			DESwalrusStatus walrusStatus   = GetStatus().GetValue<DESwalrusStatus>();
			float walrusNorm               = GetRoom().GetMaster().GetNorm();

			if (walrusStatus == DESwalrusStatus.idle)
			{
				// Speed is reset here because step02 leaves it at 2.
				GetMecanim().GetAnimator().speed = 1;
				GetMecanim().SetState(DESstateID.idle).SetFade(0.2f).SetRandom().SetPlay();
			}
			else if (walrusStatus == DESwalrusStatus.step01)
			{
				// Starting at the master's normalized time keeps the arm in step with the master
				// loop.
				GetMecanim().SetState(DESstateID.play).SetFade(0.2f).SetNorm(walrusNorm).SetPlay();
			}
            else if (walrusStatus == DESwalrusStatus.step02)
			{
				GetMecanim().GetAnimator().speed = 2;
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
