/*
 * Animates the tap from the sink status. Flow shows the jet sprite and runs the up tween, while
 * idle and drain hide the jet and run the down tween. Tween exits feed the status back: up ends in
 * bubbles and down ends in idle. Hiding pauses the tweens and returns the basin to its saved
 * position.
 */
using UnityEngine;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Core;

namespace landaRia.Project.Kitchen
{
	public class DESsinkTap:DESfigureAnim
	{
		enum DESsinkSprites {sink_jet};

		/// <summary>
		/// The jet starts hidden, and the basin position is saved after the tween is set up, so
		/// OnHide can return the basin to its starting height.
		/// </summary>
		protected override void Init()
		{
			GetStatus().OnStatusEvent+=OnStatus;
			GetFigure().OnHideEvent+=OnHide;


			//STORE SINK HIDE
			GetSprite().SetEnum<DESsinkSprites>().SetHide();

			//TWEEN
			GetTween()
					//UP
					.SetState(DEStweenNames.up)
					.SetProp(0.15f)
					.SetTrans("sink_jet")
					.SetListen(
						DEStweenListen.Target(DEStweenValue.scaleY,1,0)
					)

					//HIDE 
					.SetProp(2)
					.SetTrans("sink_basin")
					.SetListen(
						DEStweenListen.Target(DEStweenValue.posY,0,true)
					)

					//DOWN
					.SetState(DEStweenNames.down)
					.SetProp(3.1f)
					.SetTrans("sink_basin")
					.SetListen(
						DEStweenListen.Target(DEStweenValue.posY,-0.16f,true)
					)


					.OnExitEvent+=OnExit;


			//STORE SINK POSITION
			DEScache.Position(DEScacheType.save,GetTrans("sink_basin"));
		}

		private void OnStatus(Utilities.Events.DESevent eventObject)
		{
			DESsinkStatus status=GetStatus().GetValue<DESsinkStatus>();

			// Idle and drain both lower the basin; the tween's exit then sets idle, so a drain
			// finishes as idle once the basin is down.
			if(status==DESsinkStatus.idle|| status==DESsinkStatus.drain)
			{
				//HIDE JET
				GetSprite().SetHide();

				//DOWN
				GetTween().SetSelect(DEStweenNames.down).SetStart();
			}
			else if(status==DESsinkStatus.flow)
			{
				//SHOW JET
				GetSprite().SetShow();

				//UP
				GetTween().SetSelect(DEStweenNames.up).SetStart();
			}
		}

		private void OnHide(Utilities.Events.DESevent eventObject)
		{
			//PAUSE TWEENS
			GetTween().SetPause();

			//RESET SINK POSITION
			DEScache.Position(DEScacheType.restore,GetTrans("sink_basin"));
		}

		private void OnExit(Utilities.Events.DESreferer<DEStween,DEStweenData> eventObject)
		{
			// When up ends, flow advances to bubbles, which starts the bubble spawner and
			// DESsink's random timer.
			if(eventObject.referer.IsState(DEStweenNames.up))
				GetStatus().SetValue(DESsinkStatus.bubbles);
			else if(eventObject.referer.IsState(DEStweenNames.down))
				GetStatus().SetValue(DESsinkStatus.idle);
		}
	}
}
