/*
 * Runs the chef's touch cycle with the pot. A touch while idle switches the chef to play, and play
 * starts a delay that opens the pot. When the pot reaches restore, the chef returns to idle. The
 * delay is 0.5s if the pot is already playing and 0.8s otherwise. Hiding stops the audio and
 * pauses the pending delay.
 */
using UnityEngine;


using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Events;

namespace landaRia.Project.Kitchen
{
    public class DESchef : DESfigure
    {
        private DESpot potFigure;

        public DESchef()
        {
        }

        protected override void Init()
        {
            OnTouchEvent += OnTouch;
            GetStatus().SetEnum<DESchefStatus>().OnStatusEvent += OnStatus;
            OnHideEvent += OnHide;

            // The pot is looked up only once, here, so a DESpot must be in the room before Init
            // runs.
            potFigure = GetRoom().GetFigure<DESpot>();
            potFigure.GetStatus().OnStatusEvent += OnPot;

            GetInvoke()
                .SetState(DESmanagerNames.fast)
                .SetDelay(0.5f)
                .SetState(DESmanagerNames.slow)
                .SetDelay(0.8f)
                .OnDelayEvent += OnDelay;
        }

        private void OnStatus(DESevent eventObject)
        {
            var status = GetStatus().GetValue<DESchefStatus>();
            switch (status)
            {
                case DESchefStatus.play:
                    GetInvoke().SetSelect(potFigure.IsPlay() ? DESmanagerNames.fast : DESmanagerNames.slow).SetStart();
                    break;
            }
        }

        private void OnHide(DESevent eventObject)
        {
            GetAudio().SetStop();
            GetInvoke().SetPause();
        }

        private void OnTouch(DESevent eventObject)
        {
            // Touches during play are ignored, so repeated taps cannot restart the delay or open
            // the pot again.
            if (GetStatus().IsValue(DESchefStatus.idle))
                GetStatus().SetValue(DESchefStatus.play);
        }

        private void OnDelay(DESevent<DESinvoke> eventObject)
        {
            potFigure.GetStatus().SetValue(DESpotStatus.open);
        }

        private void OnPot(DESevent eventObject)
        {
            if (potFigure.GetStatus().IsValue(DESpotStatus.restore))
                GetStatus().SetValue(DESchefStatus.idle);
        }
    }
}
