/*
 * Wags the tail on a repeating random 7 to 18 second timer while the pilot is idle, and switches
 * to a Mecanim state in the other poses. Pilot and dog pause the timer and fade to the play state
 * over 0.1. Idle restarts the timer and fades back to the none state. Other statuses, such as
 * astronaut, change neither the timer nor the Mecanim state.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using UnityEngine;

	public class DESpilotTail : DESfigureAnim
	{
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			GetInvoke().SetRandom(7f, 18f).SetRepeat().OnDelayEvent += OnDelay;
		}

		void OnStatus(DESevent eventObject)
		{
			DESpilotStatus status = GetStatus().GetValue<DESpilotStatus>();
			switch (status)
			{
				case DESpilotStatus.idle:
					GetInvoke().SetStart();
					GetMecanim().SetState(DESstateID.none).SetFade(0.1f).SetPlay();
					break;
				case DESpilotStatus.pilot:
				case DESpilotStatus.dog:
					GetInvoke().SetPause();
					GetMecanim().SetState(DESstateID.play).SetFade(0.1f).SetPlay();
					break;
			}
		}
		void OnShow(DESevent eventObject)
		{
			GetInvoke().SetStart();
		}
		void OnHide(DESevent eventObject)
		{
			GetInvoke().SetPause();
		}

		void OnDelay(DESevent eventObject)
		{
			float angle = Random.Range(80f, 110f);
			float amount = Random.Range(2f, 15f);
			float duration = Random.Range(0.1f, 0.3f);
			// Compared with the nose, the swing is larger (amount 2..15) and quicker (0.1..0.3);
			// the trailing true is passed on to Swing.
			GetCoroutine().SetYield(DESroutine.Swing(DESroutineType.Duration, transform, amount, angle, duration, true)).SetStart();
		}
	}
}
