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
            DESwalrusStatus tubStatus   = GetStatus().GetValue<DESwalrusStatus>();
            float tubNorm               = GetRoom().GetMaster().GetNorm();

            if (tubStatus == DESwalrusStatus.idle)
            {
                GetMecanim().SetState(DESstateID.idle).SetFade(0.5f).SetNorm(tubNorm).SetPlay();
            }
            else if (tubStatus == DESwalrusStatus.step01)
            {
                GetMecanim().SetState(DESstateID.walk).SetFade(0.5f).SetNorm(tubNorm).SetPlay();
            }
            else if (tubStatus == DESwalrusStatus.step02)
            {
                // The norm is divided by 4 so the run state lines up with the running music.
                GetMecanim().SetState(DESstateID.run).SetFade(0.5f).SetNorm(tubNorm / 4).SetPlay();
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
