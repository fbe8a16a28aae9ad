using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	/// <summary>
	/// Only astronaut starts the flicker and only idle stops it, so pilot and dog keep the current
	/// state.
	/// </summary>
	public class DESpilotFire : DESfigureAnim
	{
		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetTween().SetRepeat(-1).SetState(10f).SetTrans(0).SetProp(0.09f).SetRepeat(-1).SetLoop(0f).SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 5f, -5f));
		}
		private void OnStatus(DESevent eventObject)
		{
			DESpilotStatus status = this.GetStatus().GetValue<DESpilotStatus>();
			if (status == DESpilotStatus.idle)
			{
				this.GetTween().SetPause();
				return;
			}
			if (status != DESpilotStatus.astronaut)
			{
				return;
			}
			this.GetTween().SetStart();
		}
	}
}
