/*
 * A stove whose sound starts on a touch from idle. Touches in any other status are ignored, and
 * only a change back to idle stops the audio, which this file never makes.
 */
using UnityEngine;
using landaRia.System.Client;
using landaRia.Utilities.Audio;

namespace landaRia.Project.Kitchen
{
	public class DESstove:DESfigure
	{
		protected override void Init()
		{
			OnTouchEvent+=OnTouch;

			GetStatus().SetEnum<DESstoveStatus>().OnStatusEvent+=OnStatus;
		}

		private void OnStatus(Utilities.Events.DESevent eventObject)
		{
			DESstoveStatus status=GetStatus().GetValue<DESstoveStatus>();

			if(status==DESstoveStatus.idle)
			{
				//AUDIO STOP
				GetAudio().SetStop();
			}
			else if(status==DESstoveStatus.play)
			{
				//AUDIO PLAY
				GetAudio().SetPlay();
			}
		}

		private void OnTouch(Utilities.Events.DESevent eventObject)
		{
			if(GetStatus().IsValue(DESstoveStatus.idle))
				GetStatus().SetValue(DESstoveStatus.play);
		}

	}
}
