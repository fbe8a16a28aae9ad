/*
 * Steps through audio tracks by touch. Each touch advances the status: idle stops the audio,
 * step01 plays track 0 and step02 plays track 1.
 */
using UnityEngine;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public class DESdummyStep2 : DESfigure 
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESdummyStep2Status>().OnStatusEvent += OnStatus;
		}


		void OnStatus(DESevent eventObject)
		{
			DESdummyStep2Status status = GetStatus().GetValue<DESdummyStep2Status>();

			// A status value other than these three leaves the audio as it was.
			if(status ==  DESdummyStep2Status.idle)
			{
				GetAudio().SetStop();
			}
			else if(status == DESdummyStep2Status.step01)
			{
				GetAudio().SetTrack(0).SetPlay();
			}
			else if(status == DESdummyStep2Status.step02)
			{
				GetAudio().SetTrack(1).SetPlay();
			}

		}


		void OnTouch(DESevent eventObject)
		{
			GetStatus().SetNext();
		}
	}

}
