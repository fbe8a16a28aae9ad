/*
 * Holds the sink's status machine: touches move it between idle, flow, drain and bubbles, and each
 * status plays or stops its sound. A random 10 to 15 delay is started in bubbles, and it advances
 * the status once more if the sink is still in bubbles when it fires. The tap, foam and bubble
 * scripts read the same DESsinkStatus values.
 */
using UnityEngine;
using landaRia.System.Client;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
	public class DESsink:DESfigure
	{

		protected override void Init()
		{
			OnTouchEvent+=OnTouch;

			GetStatus().SetEnum<DESsinkStatus>().OnStatusEvent+=OnStatus;

			GetInvoke().SetRandom(10,15)
					.OnDelayEvent+=OnDelay;
		}

		private void OnStatus(Utilities.Events.DESevent eventObject)
		{
			DESsinkStatus status=GetStatus().GetValue<DESsinkStatus>();

			if(status==DESsinkStatus.idle)
			{
				//AUDIO STOP
				GetAudio().SetStop();
			}
			else if(status==DESsinkStatus.flow)
			{
				//AUDIO PLAY
				GetAudio().GetSource().loop=true;
				// Track 0 loops for as long as water flows; drain turns looping off before playing
				// track 1, so that track plays once.
				GetAudio().SetTrack(0).SetPlay();
			}
			else if(status==DESsinkStatus.bubbles)
			{
				//START BULLBES
				GetInvoke().SetStart();
			}
			else if(status==DESsinkStatus.drain)
			{
				//AUDIO PLAY
				GetAudio().GetSource().loop=false;
				GetAudio().SetTrack(1).SetPlay();

				//STOP
				GetInvoke().SetPause();
			}
		}

		private void OnTouch(Utilities.Events.DESevent eventObject)
		{
			DESsinkStatus status=GetStatus().GetValue<DESsinkStatus>();

			// A touch from bubbles or flow always drains, and a touch during drain turns the water
			// back on.
			if(status==DESsinkStatus.idle)
				GetStatus().SetNext();
			else if(status==DESsinkStatus.bubbles || status==DESsinkStatus.flow)
				GetStatus().SetValue(DESsinkStatus.drain);
			else if(status==DESsinkStatus.drain)
				GetStatus().SetValue(DESsinkStatus.flow);
		}

		private void OnDelay(Utilities.Events.DESevent eventObject)
		{
			if(GetStatus().IsValue(DESsinkStatus.bubbles))
				GetStatus().SetNext();
		}
	}
}
