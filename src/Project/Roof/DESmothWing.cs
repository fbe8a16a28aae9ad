using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	/// <summary>
	/// Flaps the wings while flying and randomly flaps briefly while idle; idle restores the saved
	/// rest rotation.
	/// </summary>
	public class DESmothWing : DESfigureAnim
	{
		private Transform wingTop;

		private Transform wingBottom;

		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetFigure().OnShowEvent += this.OnShow;
			this.GetFigure().OnHideEvent += this.OnHide;
			this.wingTop = base.GetTrans(new string[]
			{
				"hatbox_mothWingTop"
			});
			this.wingBottom = base.GetTrans(new string[]
			{
				"hatbox_mothWingBottom"
			});
			this.GetTween().SetRepeat(-1).SetState(10f).SetProp(0.15f).SetRepeat(-1).SetLoop(0f).SetTrans(this.wingTop).SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 20f, -15f)).SetTrans(this.wingBottom).SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -20f, 10f));
			// Every 6–15 seconds the queue's value is fly, then idle after 0.5 seconds, giving
			// short random flutters while the status stays idle.
			this.GetInvoke().SetQueue(-1).SetRandom(6f, 15f, DESmothStatus.fly).SetDelay(0.5f, DESmothStatus.idle).OnDelayEvent += this.OnDelay;
			DEScache.Rotation(DEScacheType.save, this.wingTop);
			DEScache.Rotation(DEScacheType.save, this.wingBottom);
		}
		private void OnStatus(DESevent eventObject)
		{
			DESmothStatus mothStatus = this.GetStatus().GetValue<DESmothStatus>();
			// SetDefault must run before the invoke is started or paused so the tween matches the
			// new status.
			this.SetDefault();
			if (mothStatus == DESmothStatus.idle)
			{
				this.GetInvoke().SetStart();
				return;
			}
			if (mothStatus != DESmothStatus.fly)
			{
				return;
			}
			// During a real flight the random flutter queue is paused so it cannot switch the
			// status back to idle.
			this.GetInvoke().SetPause();
		}
		private void OnShow(DESevent eventObject)
		{
			this.GetInvoke().SetStart();
		}
		private void OnHide(DESevent eventObject)
		{
			this.GetInvoke().SetPause();
			this.SetDefault();
		}
		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			// The queue's value, not the status, says whether this flutter starts or ends.
			if (eventObject.target.IsValue(DESmothStatus.fly))
			{
				this.GetTween().SetStart();
				return;
			}
			this.SetDefault();
		}
		private void SetDefault()
		{
			DESmothStatus mothStatus = this.GetStatus().GetValue<DESmothStatus>();
			if (mothStatus == DESmothStatus.idle)
			{
				this.GetTween().SetPause();
				DEScache.Rotation(DEScacheType.restore, this.wingTop);
				DEScache.Rotation(DEScacheType.restore, this.wingBottom);
				return;
			}
			if (mothStatus != DESmothStatus.fly)
			{
				return;
			}
			this.GetTween().SetStart();
		}
	}
}
