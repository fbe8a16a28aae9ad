/*
 * A touchable figure that plays one random audio clip per touch: a touch moves the status from
 * idle to play, the play status starts a random track, and the audio's end event sets the status
 * back to idle, so touches during playback do nothing.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Audio;

namespace landaRia.Project
{
	public class DESgiftYellow : DESfigure
	{
		#region
		/* PUBLIC */

		public DESgiftYellow()
		{

		}

		protected override void Init()
		{
			// get figure

			OnTouchEvent += OnTouch;

			// get status

			GetStatus().SetEnum <DESyellowGiftStatus>().OnStatusEvent += OnStatus;

			// get self audio

			GetAudio().OnEndEvent += OnEnd;
		}

		#endregion
		/* PRIVATE */

		private void OnStatus(DESevent eventObject)
		{
			if (GetStatus().IsValue(DESyellowGiftStatus.play))
			{
				GetAudio().SetRandom().SetPlay();
			}
		}

		private void OnTouch(DESevent eventObject)
		{
			// Only an idle figure reacts, so a touch during playback cannot restart or stack the
			// sound.
			if (GetStatus().IsValue(DESyellowGiftStatus.idle))
			{
				GetStatus().SetValue(DESyellowGiftStatus.play);
			}
		}

		private void OnEnd(DESevent eventObject)
		{
			GetStatus().SetValue(DESyellowGiftStatus.idle);
		}
	}
}
