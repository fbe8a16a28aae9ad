using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	/// <summary>
	/// Only astronaut starts the flicker and only none stops it, so pilot and dog keep the current
	/// state.
	/// </summary>
	public class DESpilotFire : DESfigureAnim
	{
		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += new DESeventDelegate<DESstatus>(this.OnStatus);
			this.GetTween(null).SetRepeat(new int?(-1)).SetState(new float?(10f)).SetTrans(0).SetProp(new float?(0.09f)).SetRepeat(new int?(-1)).SetLoop(new float?(0f)).SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 5f, -5f));
		}
		private void OnStatus(DESevent eventObject)
		{
			DESpilotStatus a = this.GetStatus().GetValue<DESpilotStatus>();
			if (a == DESpilotStatus.none)
			{
				this.GetTween(null).SetPause();
				return;
			}
			if (a != DESpilotStatus.astronaut)
			{
				return;
			}
			this.GetTween(null).SetStart();
		}
	}
}
