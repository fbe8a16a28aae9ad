/*
 * A touchable bowl with idle and play statuses. Touching at idle advances the status with SetNext,
 * play plays a random clip, and the end of the audio sets idle, which stops the audio.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public class DESbowl : DESfigure
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESbowlStatus>().OnStatusEvent += OnStatus;
			GetAudio().OnEndEvent += OnEnd;
		}
		
		private void OnStatus(DESevent eventObject)
		{
			DESbowlStatus getStatus = GetStatus().GetValue<DESbowlStatus>();
			if (getStatus == DESbowlStatus.idle)
			{
				GetAudio().SetStop();
			}
			else if (getStatus == DESbowlStatus.play)
			{
				GetAudio().SetRandom().SetPlay();
			}
		}
		
		private void OnTouch(DESevent eventObject)
		{
			// Touches during play are ignored, so a clip can't be restarted midway.
			if (GetStatus().IsValue(DESbowlStatus.idle))
			{
				GetStatus().SetNext();
			}
		}
		
		private void OnEnd(DESevent eventObject)
		{
			GetStatus().SetValue(DESbowlStatus.idle);
		}
	}
}
