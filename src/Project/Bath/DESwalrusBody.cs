/*
 * Animates the walrus body by status with 0.5 fades. Idle and walk start at the master's
 * normalized time, and run starts at a quarter of it. Show starts idle and hide clears the state.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DESwalrusBody : DESfigureAnim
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
                GetMecanim().SetState(DESstateID.idle).SetFade(0.5f).SetNorm(walrusNorm).SetPlay();
            }
            else if (walrusStatus == DESwalrusStatus.step01)
            {
                GetMecanim().SetState(DESstateID.walk).SetFade(0.5f).SetNorm(walrusNorm).SetPlay();
            }
            else if (walrusStatus == DESwalrusStatus.step02)
            {
                // A master norm of 0.8 starts run at 0.2.
                GetMecanim().SetState(DESstateID.run).SetFade(0.5f).SetNorm(walrusNorm / 4).SetPlay();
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
