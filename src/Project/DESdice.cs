/*
 * Runs a dice figure through an idle-play cycle: a touch while idle sets the play status, entering
 * play starts random audio, and the audio end event returns the status to idle.
 */
using UnityEngine;

using landaRia.Utilities.Events;
using landaRia.Utilities.Audio;

namespace landaRia.Project
{
	public class DESdice : DESfigure
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;

			GetStatus().SetEnum<DESdiceStatus>().OnStatusEvent += OnStatus;

			GetAudio().OnEndEvent += OnEnd;
		}

		private void OnStatus(DESevent eventObject)
		{
			if(GetStatus().IsValue(DESdiceStatus.play))
			{
				GetAudio().SetRandom().SetPlay();
			}
		}

		private void OnTouch(DESevent eventObject)
		{
			// Touches during play are ignored, so a roll cannot be restarted mid-sound.
			if(GetStatus().IsValue(DESdiceStatus.idle))
			{
				GetStatus().SetValue(DESdiceStatus.play);
			}
		}

		private void OnEnd(DESevent eventObject)
		{
			GetStatus().SetValue(DESdiceStatus.idle);
		}
	}
}
