/*
 * A touch while idle sets a random status through SetRandom, passing idle. Any non-idle status
 * hides the shade sprite and plays the audio track chosen by that status. When the track ends, the
 * status returns to idle, which shows the shade again.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public class DESluster : DESfigure
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESlusterStatus>().OnStatusEvent += OnStatus;

            GetSprite().SetTrans("luster_shade");

            GetAudio().OnEndEvent += OnEnd;
        }

		private void OnStatus(DESevent eventObject)
		{
            switch (GetStatus().GetValue<DESlusterStatus>())
            {
                case DESlusterStatus.idle:
                    GetSprite().SetShow();
                    break;

                default:
                    GetSprite().SetHide();
                    // The status value itself selects the track, so the order of DESlusterStatus
                    // members has to match the track list.
                    GetAudio().SetTrack(GetStatus().GetValue<DESlusterStatus>()).SetPlay();
                    break;
            }
        }

        private void OnTouch(DESevent eventObject)
        {
            // Touches outside idle are ignored, so a track always plays through until OnEnd resets
            // the status.
            if (!GetStatus().IsValue(DESlusterStatus.idle)) return;
            GetStatus().SetRandom(DESlusterStatus.idle);
        }

        private void OnEnd(DESevent eventObject)
        {
            GetStatus().SetValue(DESlusterStatus.idle);
        }
    }
}
