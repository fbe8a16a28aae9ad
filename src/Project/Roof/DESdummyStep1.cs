/*
 * Toggles the figure's audio by touch. Each touch advances the status, and the status handler
 * stops the audio on idle and plays it on play.
 */
using UnityEngine;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public class DESdummyStep1 : DESfigure 
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESdummyStep1Status>().OnStatusEvent += OnStatus;
		}


		void OnStatus(DESevent eventObject)
		{
			DESdummyStep1Status status = GetStatus().GetValue<DESdummyStep1Status>();

			if(status ==  DESdummyStep1Status.idle)
			{
				GetAudio().SetStop();
			}
			else if(status == DESdummyStep1Status.play)
			{
				GetAudio().SetPlay();
			}
		}


		void OnTouch(DESevent eventObject)
		{
			// Only the status is changed here, and the audio follows from OnStatus.
			GetStatus().SetNext();
		}
	}

}
