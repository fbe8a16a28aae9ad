/*
 * Handles the headphone figure's status. Idle hides the worm sprite and show displays it. Mute
 * moves the audio mixer to the headphone snapshot in 0.1 s, and hide moves it back to the clean
 * snapshot in 0.5 s. A touch advances the status only from idle or mute. Hiding the figure snaps
 * the mixer back to clean at once.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine.Audio;

namespace landaRia.Project.Living
{
    public class DESheadphone : DESfigure
    {
        private enum DESheadphoneSprites
        {
            headphone_worm
        }

        public AudioMixerSnapshot roomClean;
        public AudioMixerSnapshot roomHeadphone;

        protected override void Init()
        {
            OnTouchEvent += OnTouch;
            GetStatus().SetEnum<DESheadphoneStatus>().OnStatusEvent += OnStatus;
            GetSprite().SetEnum<DESheadphoneSprites>().SetHide();
            OnHideEvent += OnHide;
        }

        private void OnStatus(DESevent eventObject)
        {
            switch (GetStatus().GetValue<DESheadphoneStatus>())
            {
                //idle
                case DESheadphoneStatus.idle:
                    GetSprite().SetHide();
                    break;

                //show
                case DESheadphoneStatus.show:
                    GetSprite().SetShow();
                    break;

                //mute
                case DESheadphoneStatus.mute:
                    roomHeadphone.TransitionTo(0.1f);
                    break;
                //hide
                case DESheadphoneStatus.hide:
                    roomClean.TransitionTo(0.5f);
                    break;
            }
        }

        private void OnTouch(DESevent eventObject)
        {
            // Touches during show and hide are ignored, so those statuses end through other code,
            // such as DESheadphoneAll's animation exit handler.
            if (GetStatus().IsValue(DESheadphoneStatus.idle) || GetStatus().IsValue(DESheadphoneStatus.mute)) GetStatus().SetNext();
        }

        private void OnHide(DESevent eventObject)
        {
            // A zero-time transition applies the clean snapshot at once, so the headphone mix is
            // not left active when the figure hides during mute.
            roomClean.TransitionTo(0);
        }
    }
}
