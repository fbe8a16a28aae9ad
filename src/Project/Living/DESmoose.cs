/*
 * Plays moose audio by status: idle and hide stop playback, step01 plays track 0 and step02 plays
 * track 1. A touch advances the status with SetNext except while it is show or hide. Statuses with
 * no case here, such as show, leave the audio as it is.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
	public class DESmoose : DESfigure
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESmooseStatus>().OnStatusEvent += OnStatus;
		}

		private void OnStatus(DESevent eventObject)
		{
            switch (GetStatus().GetValue<DESmooseStatus>())
            {
                case DESmooseStatus.idle:
                    GetAudio().SetStop();
                    break;

                case DESmooseStatus.step01:
                    GetAudio().SetTrack(0).SetPlay();
                    break;

                case DESmooseStatus.step02:
                    GetAudio().SetTrack(1).SetPlay();
                    break;

                case DESmooseStatus.hide:
                    GetAudio().SetStop();
                    break;
            }
        }

        private void OnTouch(DESevent eventObject)
        {
            switch (GetStatus().GetValue<DESmooseStatus>())
            {
                // Touches in show and hide are ignored, so something other than a touch has to
                // move the status out of them.
                case DESmooseStatus.show:
                case DESmooseStatus.hide:
                    break;

                default:
                    GetStatus().SetNext();
                    break;
            }
        }
    }
}
