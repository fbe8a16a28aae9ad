using UnityEngine;







using landaRia.Utilities.Core;


using landaRia.Utilities.Events;


using landaRia.Utilities.Manager;

using landaRia.Utilities.Tween;


using landaRia.Utilities.Audio;






namespace landaRia.Project.Kitchen {
    /// <summary>
    /// Pot figure with an open state that pauses sound and a restore state that returns to the last
    /// idle or play status.
    /// </summary>
    public class DESpot : DESfigure {



        // ----------------------------------------------------------

        // private member

        // ----------------------------------------------------------



        private DESpotStatus statusRestore;



        // ----------------------------------------------------------

        // init

        // ----------------------------------------------------------



        protected override void Init() {

            this.OnTouchEvent += OnTouch;



            GetStatus().SetEnum<DESpotStatus>().OnStatusEvent += OnStatus;

        }



        // ----------------------------------------------------------

        // public

        // ----------------------------------------------------------



        public bool IsPlay() {

            // Reports the remembered idle or play status, so it stays true while the pot is open
            // after playing.
            return statusRestore == DESpotStatus.play;

        }



        // ----------------------------------------------------------

        // event

        // ----------------------------------------------------------



        private void OnStatus(DESevent eventObject) {

            DESpotStatus status = GetStatus().GetValue<DESpotStatus>();

            switch (status) {

                case DESpotStatus.idle:

                    GetAudio().SetStop();

                    // Only idle and play are remembered; open and restore leave statusRestore
                    // untouched.
                    statusRestore = status;

                    break;



                case DESpotStatus.play:

                    GetAudio().SetPlay();

                    statusRestore = status;

                    break;



                case DESpotStatus.open:

                    GetAudio().SetStop();

                    break;



                case DESpotStatus.restore:

                    // Writing the status here fires OnStatus again with idle or play, which
                    // restarts or stops the audio.
                    GetStatus().SetValue(statusRestore);

                    break;

            }

        }



        private void OnTouch(DESevent eventObject) {

            DESpotStatus status = GetStatus().GetValue<DESpotStatus>();

            switch (status) {

                case DESpotStatus.idle:

                    GetStatus().SetValue(DESpotStatus.play);

                    break;



                case DESpotStatus.play:

                    GetStatus().SetValue(DESpotStatus.idle);

                    break;



                case DESpotStatus.open:

                    // A touch while open only toggles the remembered status; the change takes
                    // effect when restore is reached.
                    statusRestore = statusRestore == DESpotStatus.idle ? DESpotStatus.play : DESpotStatus.idle;

                    break;

            }

        }



    }



}
