/*
 * Plays the Mecanim state none (0.2 fade) for idle and play (0.4 fade) for every other pilot
 * status. Both start at the room master's GetNorm value, so the animation lines up with the
 * master's timing.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	public class DESpilotAll : DESfigureAnim
	{
		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
		}
		private void OnStatus(DESevent eventObject)
		{
			DESpilotStatus status = this.GetStatus().GetValue<DESpilotStatus>();
			float norm = this.GetRoom().GetMaster().GetNorm();
			if (status == DESpilotStatus.idle)
			{
				this.GetMecanim().SetState(DESstateID.none).SetFade(0.2f).SetNorm(norm).SetPlay();
				return;
			}
			this.GetMecanim().SetState(DESstateID.play).SetFade(0.4f).SetNorm(norm).SetPlay();
		}
	}
}
