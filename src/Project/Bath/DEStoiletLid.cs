/*
 * Animates the toilet lid from the toilet status and its audio. Show closes the lid and starts a
 * queue that opens it after 0.15 and advances the status at 0.30; idle and flush pause the queue
 * and leave the lid open. While the queue runs, audio events are ignored. After that, value events
 * close the lid and count from 1 to 12, and null events open it, half open on counts 1, 5, 7 and
 * 10.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DEStoiletLid : DESfigureAnim
	{
		// Private Types

		private enum DEStoiletLidSprites
		{

			toilet_closed,
			toilet_open,
			toilet_half
		}


		// Public Variables

		public int counter;


		// Protected Methods

		protected override void Init()
		{
			GetFigure().GetStatus().OnStatusEvent += OnStatus;

			GetSprite().SetEnum<DEStoiletLidSprites>();

			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			GetInvoke().SetQueue(1)
					   .SetDelay(0.15f, DESmanagerNames.open)
					   .SetDelay(0.30f, DESmanagerNames.loop)
					   .OnDelayEvent += OnDelay;

			DESaudio toiletAudio = GetFigure().GetAudio();
			toiletAudio.GetPlugin().OnValueEvent += OnValue;
			toiletAudio.GetPlugin<DESpluginMidi>().OnNullEvent += OnNull;
		}


		// Private Methods

		private void OnStatus(DESevent eventObject)
		{
			DEStoiletStatus toiletStatus = GetStatus().GetValue<DEStoiletStatus>();

            if (toiletStatus == DEStoiletStatus.idle || toiletStatus == DEStoiletStatus.flush)
			{
				GetInvoke().SetPause();
				GetSprite().SetDisplay(DEStoiletLidSprites.toilet_open);
			}
            else if (toiletStatus == DEStoiletStatus.show)
            {
                GetInvoke().SetStart();
                GetSprite().SetDisplay(DEStoiletLidSprites.toilet_closed);
            }
		}


		private void OnShow(DESevent eventObject)
		{
			GetSprite().SetDisplay(DEStoiletLidSprites.toilet_open);
		}


		private void OnHide(DESevent eventObject)
		{
			GetSprite().SetDisplay(DEStoiletLidSprites.toilet_closed);
		}


		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			DESmanagerNames managerName = eventObject.target.GetValue<DESmanagerNames>();

            if (managerName == DESmanagerNames.open)
            {
                GetSprite().SetDisplay(DEStoiletLidSprites.toilet_open);
            }
            else if (managerName == DESmanagerNames.loop)
            {
                // Moves the toilet status on past show.
                GetStatus().SetNext();
            }
		}


		private void OnValue(DESevent<DESplugin> eventObject)
		{
			if (GetInvoke().IsRunning()) return;

			// counter wraps to 1 after 12, so 12 becomes 13 and then 1. Because it is public, its
			// starting value comes from outside.
			counter++; if (counter > 12) counter = 1;
			GetSprite().SetDisplay(DEStoiletLidSprites.toilet_closed);
		}


		private void OnNull(DESevent<DESpluginMidi> eventObject)
		{
			if (GetInvoke().IsRunning()) return;

            // Since the counter cycles through 1 to 12, four of every twelve null events show the
            // half-open lid.
            if (counter == 1 || counter == 5 || counter == 7 || counter == 10)
            {
                GetSprite().SetDisplay(DEStoiletLidSprites.toilet_half);
            }
            else
            {
                GetSprite().SetDisplay(DEStoiletLidSprites.toilet_open);
            }
		}
	}
}
