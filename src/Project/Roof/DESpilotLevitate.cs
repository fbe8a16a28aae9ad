/*
 * Floats the pilot up for the astronaut status and brings him back for idle. The astronaut state
 * moves him to (-0.025, 0.4, 0) over a prop of 3, and when that rise ends, OnExit starts the walk
 * animation. The idle state returns him to his start position and Z rotation 0, and clears the
 * Mecanim state. Hiding pauses the tween and restores the saved position.
 */
using System;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	public class DESpilotLevitate : DESfigureAnim
	{
		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetFigure().OnHideEvent += this.OnHide;
			// The idle target is the local position read here, so idle always returns to where the
			// pilot stood when Init ran.
			this.GetTween().SetState(DESpilotStatus.idle).SetProp(1f).SetListen(DEStweenListen.Target(DEStweenValue.pos, base.transform.localPosition)).SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 0f)).SetState(DESpilotStatus.astronaut).SetProp(3f).SetListen(DEStweenListen.Target(DEStweenValue.pos, new Vector3(-0.025f, 0.4f, 0f))).OnExitEvent += this.OnExit;
			DEScache.Move(DEScacheType.save, base.transform);
		}
		private void OnStatus(DESevent eventObject)
		{
			DESpilotStatus status = this.GetStatus().GetValue<DESpilotStatus>();
			if (status == DESpilotStatus.idle)
			{
				this.GetTween().SetSelect(new Enum[]
				{
					DESpilotStatus.idle
				}).SetStart();
				// Clears the walk state that OnExit may have started after a rise.
				this.GetMecanim().SetNone();
				return;
			}
			// Dog and pilot leave any running tween alone.
			if (status != DESpilotStatus.astronaut)
			{
				return;
			}
			this.GetTween().SetSelect(new Enum[]
			{
				DESpilotStatus.astronaut
			}).SetStart();
		}
		private void OnHide(DESevent eventObject)
		{
			this.GetTween().SetPause();
			DEScache.Move(DEScacheType.restore, base.transform);
		}
		/// <summary>
		/// Walk starts only after the astronaut rise ends; matching is by the tween state's name,
		/// an enum value.
		/// </summary>
		private void OnExit(DESreferer<DEStween, DEStweenData> eventObject)
		{
			if (DESpilotStatus.astronaut.Equals(eventObject.referer.name))
			{
				this.GetMecanim().SetState(DESstateID.walk).SetPlay();
			}
		}
	}
}
