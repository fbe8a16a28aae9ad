/*
 * Plays the creature's flush animation. Entering flush resets both flags and starts the play
 * state, whose timed events at 1.9 and 2 mark the animation as past its trigger and start the
 * audio. A switch during flush cuts the animation, abruptly before the trigger or with a 0.2 fade
 * after it, and stops the audio. When the play state exits, the toilet status becomes idle if it
 * was switched off and restore otherwise.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DEStoiletCreature : DESfigureAnim
	{
		// Private Variables

		private bool switchOff;
		private bool switchAnim;


	
		// Protected Methods

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;

			GetFigure().OnHideEvent += OnHide;
			GetFigure().OnSwitchEvent += OnSwitch;

			GetMecanim().SetState(DESstateID.play)
				        .SetEvent(2, DESmanagerNames.audio, false)
				        .SetEvent(1.9f, DESmanagerNames.trigger, false)
					    .OnTimeEvent += OnTime;

			GetMecanim().OnExitEvent += OnExit;
		}


		// Private Methods

		private void OnStatus(DESevent eventObject)
		{
			DEStoiletStatus toiletStatus = GetStatus().GetValue<DEStoiletStatus>();

			if (toiletStatus == DEStoiletStatus.flush)
			{
				switchOff   = false;
				switchAnim  = false;

				GetMecanim().SetState(DESstateID.play).SetPlay();
			}
		}


		private void OnHide(DESevent eventObject)
		{
			GetMecanim().SetNone();
		}


		private void OnSwitch(DESevent eventObject)
		{
			if (GetStatus().IsValue(DEStoiletStatus.flush))
			{
				switchOff = true;

				if (!switchAnim)
				{
					GetMecanim().SetNone();
				}
				else
				{
					// The trigger mark has passed, so the animation fades out instead of
					// vanishing.
					GetMecanim().SetState(DESstateID.none).SetFade(0.2f).SetPlay();
				}

				GetAudio().SetStop();
			}
			else
			{
				// Outside flush, a switch sends the toilet back to idle.
				GetStatus().SetValue(DEStoiletStatus.idle);
			}
		}


		private void OnTime(DESevent<DESmecanim> eventObject)
		{
			if (eventObject.target.IsState(DESstateID.play))
			{
				if (eventObject.target.IsValue(DESmanagerNames.audio))
				{
					// The audio is skipped when a switch has already cut the animation before time
					// 2.
					if (!switchOff)
					{
						GetAudio().SetPlay();
					}
				}
				else if (eventObject.target.IsValue(DESmanagerNames.trigger))
				{
					switchAnim = true;
				}
			}
		}

		private void OnExit(DESevent<DESmecanim> eventObject)
		{
			if (eventObject.target.IsState(DESstateID.play))
			{
				// Restore makes the toilet return to its cached status and reset the flush figure.
				GetFigure().GetStatus().SetValue(switchOff ? DEStoiletStatus.idle : DEStoiletStatus.restore);
			}
		}
	}
}
