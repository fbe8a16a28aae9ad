/*
 * Keeps the baby's status and plays sound for it: idle stops the audio, walk plays the default
 * track and run plays track 1.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public class DESbaby : DESfigure
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESbabyStatus>().OnStatusEvent += OnStatus;
		}
		
		private void OnStatus(DESevent eventObject)
		{
			DESbabyStatus getStatus = GetStatus().GetValue<DESbabyStatus>();
			if (getStatus == DESbabyStatus.idle)
			{
				GetAudio().SetStop();
			}
			else if (getStatus == DESbabyStatus.walk)
			{
				GetAudio().SetTrack().SetPlay();
			}
			else if (getStatus == DESbabyStatus.run)
			{
				GetAudio().SetTrack(1).SetPlay();
			}
		}

		private void OnTouch(DESevent eventObject)
		{
			DESbabyStatus getStatus = GetStatus().GetValue<DESbabyStatus>();
			if (getStatus == DESbabyStatus.idle)
			{
				// Touches are ignored unless the baby is idle, so a walk or run can't be restarted
				// midway. DESbabyRun sets idle again when the figure's audio ends.
				GetStatus().SetRandom(DESbabyStatus.idle);
			}
		}
	}
}
