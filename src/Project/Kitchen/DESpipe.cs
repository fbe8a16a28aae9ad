/*
 * Lets a touch switch the pipe figure's status, and starts or stops its audio on each status
 * change.
 */
using UnityEngine;







using landaRia.Utilities.Core;

using landaRia.Utilities.Events;


using landaRia.Utilities.Manager;

using landaRia.Utilities.Tween;


using landaRia.Utilities.Audio;






namespace landaRia.Project.Kitchen {
    public class DESpipe : DESfigure {



        // ----------------------------------------------------------

        // init

        // ----------------------------------------------------------



        protected override void Init() {

            // Each touch advances the status, which fires OnStatus below.
            this.OnTouchEvent += OnTouch;

            

            // The status is bound to DESpipeStatus here, and DESpipeAnim reaches this figure's
            // audio plugin through GetParent, so both rely on this setup.
            GetStatus().SetEnum<DESpipeStatus>().OnStatusEvent += OnStatus;

        }



        // ----------------------------------------------------------

        // event

        // ----------------------------------------------------------



        private void OnStatus(DESevent eventObject) {

            DESpipeStatus status = GetStatus().GetValue<DESpipeStatus>();

            // Any status other than idle or play leaves the audio unchanged.
            switch (status) {

                case DESpipeStatus.idle:

                    GetAudio().SetStop();

                    break;



                case DESpipeStatus.play:

                    GetAudio().SetPlay();

                    break;

            }

        }



        private void OnTouch(DESevent eventObject) {

            // Moves to the next enum value, toggling between idle and play if those are its only
            // values.
            GetStatus().SetNext();

        }



    }



}
