/*
 * Drives the toilet's status and its audio. A touch moves idle to show and play back to idle, and
 * each status picks its track, looping and sync. statusCache remembers the last status other than
 * flush and restore, so restore can return to it and reset the flush figure to idle.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DEStoilet : DESfigure
	{
		// Private Variables

		private DEStoiletStatus statusCache;


		// Protected Methods

		protected override void Init()
		{
			OnTouchEvent += OnTouch;

			GetStatus().SetEnum<DEStoiletStatus>().OnStatusEvent += OnStatus;
		}


		// Private Methods

		private void OnStatus(DESevent eventObject)
		{
			DEStoiletStatus status = GetStatus().GetValue<DEStoiletStatus>();

			if (status != DEStoiletStatus.flush && status != DEStoiletStatus.restore)
			{
				statusCache = status;
			}

			if (status == DEStoiletStatus.idle)
			{
				GetAudio().SetStop();
			}
			else if (status == DEStoiletStatus.show)
			{
				GetAudio().SetSync(false);
				GetAudio().GetSource().loop = false;
				// The show track is track 1, played once without sync. Play uses the default
				// track, looped and synced.
				GetAudio().SetTrack(1).SetPlay();
			}
			else if (status == DEStoiletStatus.play)
			{
				GetAudio().SetSync(true);
				GetAudio().GetSource().loop = true;
				GetAudio().SetTrack().SetPlay();
			}
			else if (status == DEStoiletStatus.flush)
			{
				GetAudio().SetStop();
			}
			else if (status == DEStoiletStatus.restore)
			{
				// A cached show becomes play, because restoring show would run the show branch and
				// its track 1 again. For example, a flush during show restores to play.
				GetStatus().SetValue(statusCache != DEStoiletStatus.show ? statusCache : DEStoiletStatus.play);
				GetRoom().GetFigure<DESflush>().GetStatus().SetValue(DESflushStatus.idle);
			}
		}


		private void OnTouch(DESevent eventObject)
		{
			DEStoiletStatus toiletStatus = GetStatus().GetValue<DEStoiletStatus>();

			if (toiletStatus == DEStoiletStatus.idle)
			{
				GetStatus().SetValue(DEStoiletStatus.show);
			}
			else if (toiletStatus == DEStoiletStatus.play)
			{
				GetStatus().SetValue(DEStoiletStatus.idle);
			}
		}
	}
}
