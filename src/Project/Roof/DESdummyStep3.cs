/*
 * Steps through three audio tracks by touch. Each touch advances the status: idle stops the audio,
 * and each step plays one track.
 */
using UnityEngine;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public class DESdummyStep3 : DESfigure 
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESdummyStep3Status>().OnStatusEvent += OnStatus;
		}


		void OnStatus(DESevent eventObject)
		{
			DESdummyStep3Status status = GetStatus().GetValue<DESdummyStep3Status>();

			// The track index is the step number minus one, so step03 plays track 2. Any other
			// value leaves the audio unchanged.
			if(status ==  DESdummyStep3Status.idle)
			{
				GetAudio().SetStop();
			}
			else if(status == DESdummyStep3Status.step01)
			{
				GetAudio().SetTrack(0).SetPlay();
			}
			else if(status == DESdummyStep3Status.step02)
			{
				GetAudio().SetTrack(1).SetPlay();
			}
			else if(status == DESdummyStep3Status.step03)
			{
				GetAudio().SetTrack(2).SetPlay();
			}

		}


		void OnTouch(DESevent eventObject)
		{
			GetStatus().SetNext();
		}
	}

}
