/*
 * Maps each girl status to audio: idle stops playback, sing plays track 0 and whistle plays track
 * 1, while each touch moves the status on with SetNext.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
    /// <summary>
    /// Each touch advances the status one step, and the status chooses which audio track plays.
    /// </summary>
    public class DESgirl : DESfigure
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			// The status is given the DESgirlStatus enum before subscribing, so OnStatus can read
			// it back with GetValue<DESgirlStatus>.
			GetStatus().SetEnum<DESgirlStatus>().OnStatusEvent += OnStatus;
		}

		private void OnStatus(DESevent eventObject)
		{
            switch (GetStatus().GetValue<DESgirlStatus>())
            {
                case DESgirlStatus.idle:
                    // Idle stops playback, so stepping back to idle ends whichever track was
                    // playing.
                    GetAudio().SetStop();
                    break;

                case DESgirlStatus.sing:
                    GetAudio().SetTrack(0).SetPlay();
                    break;

                case DESgirlStatus.whistle:
                    GetAudio().SetTrack(1).SetPlay();
                    break;
            }
        }

        private void OnTouch(DESevent eventObject)
        {
            GetStatus().SetNext();
        }
    }
}
