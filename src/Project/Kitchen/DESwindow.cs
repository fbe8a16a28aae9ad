/*
 * Advances the window status on every touch and plays the audio for the new status: track 0 for
 * step01, track 1 for step02, and stop for idle.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public class DESwindow : DESfigure
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESwindowStatus>().OnStatusEvent += OnStatus;
		}

		private void OnStatus(DESevent eventObject)
		{
			DESwindowStatus status = GetStatus().GetValue<DESwindowStatus>();

			// Statuses other than these three leave the audio as it is.
			if (status == DESwindowStatus.idle)
			{
				GetAudio().SetStop();
			}
			else if (status == DESwindowStatus.step01)
			{
				GetAudio().SetTrack(0).SetPlay();
			}
			else if (status == DESwindowStatus.step02)
			{
				GetAudio().SetTrack(1).SetPlay();
			}
		}

		private void OnTouch(DESevent eventObject)
		{
			GetStatus().SetNext();
		}
	}
}
