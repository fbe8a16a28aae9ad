/*
 * Moves the puppet head with tween states keyed by status. Idle is a 15-second repeating blend
 * toward (-0.03, 0.4, 0) plus a repeating sway of 0.3 times newRotation. Wakeup moves by
 * newRotation and then by its negative, and sneeze does the same with noseRotation. A status
 * change selects and starts the matching state, and showing the figure starts idle. The transform
 * is saved at the end of Init and restored when the figure is hidden.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	using UnityEngine;

	public class DESpuppetHead : DESfigureAnim
	{
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			// Both vectors feed move changes, and each reaction pairs a change with its negative
			// so the net shift is zero.
			Vector3 newRotation = new Vector3(-0.05f, 0.05f, 10f);
			Vector3 noseRotation = new Vector3(0.07f, -0.02f, -20f);
			GetTween()
				.SetState(DESpuppetStatus.idle).SetDuration(15f).SetRepeat().SetBlend().SetProp(1f)
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.03f, 0.4f, 0f), true)})
				.SetTime().SetProp(3f, 0.5f).SetLoop(0f).SetRepeat()
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Change(DEStweenValue.move, newRotation * 0.3f, false)})
				.SetState(DESpuppetStatus.wakeup).SetProp(0.3f)
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Change(DEStweenValue.move, newRotation, true)})
				.SetProp(0.6f, 2f)
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Change(DEStweenValue.move, newRotation * -1f, true)})
				.SetState(DESpuppetStatus.sneeze).SetProp(0.3f)
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Change(DEStweenValue.move, noseRotation, true)})
				.SetProp(1f)
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Change(DEStweenValue.move, noseRotation * -1f, true)});
			// Saving after the tween setup means the restore in OnHide puts the head back at its
			// Init-time transform, whatever movement a paused tween left behind.
			DEScache.Move(DEScacheType.save, transform);
		}
		void OnStatus(DESevent eventObject)
		{
			DESpuppetStatus status = GetStatus().GetValue<DESpuppetStatus>();
			GetTween().SetSelect(status).SetStart();
		}
		void OnShow(DESevent eventObject)
		{
			GetTween().SetSelect(DESpuppetStatus.idle).SetStart();
		}
		void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
			DEScache.Move(DEScacheType.restore, transform);
		}
	}
}
