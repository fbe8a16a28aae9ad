/*
 * Shows four pipe flaps, open or closed, following the MIDI plugin value of the parent DESpipe
 * figure. Init subscribes to that plugin's value and null events and collects the DESsprite on
 * each child named flap_0 to flap_3, in that order, into managerList. OnValue opens every flap and
 * then closes them from index 0 upward as the value crosses each threshold. OnNull opens them all,
 * and the idle status closes them all.
 */
using UnityEngine;



using System.Collections.Generic;




using landaRia.Utilities.Core;


using landaRia.Utilities.Events;


using landaRia.Utilities.Manager;

using landaRia.Utilities.Tween;


using landaRia.Utilities.Audio;






namespace landaRia.Project.Kitchen {
    public class DESpipeAnim : DESfigureAnim {



        // ----------------------------------------------------------

        // private definition

        // ----------------------------------------------------------



        private enum DESpipeManager {flap_0, flap_1, flap_2, flap_3}

        private enum DESpipeSprites {pipe_flapClosed, pipe_flapOpen}



        // ----------------------------------------------------------

        // private member

        // ----------------------------------------------------------



        private List<DESsprite> managerList;



        // ----------------------------------------------------------

        // init

        // ----------------------------------------------------------



        protected override void Init() {

            GetStatus().OnStatusEvent += OnStatus;



            DESpluginMidi midi = GetParent<DESpipe>().GetAudio().GetPlugin<DESpluginMidi>();

            midi.OnValueEvent += OnValue;

            midi.OnNullEvent += OnNull;



            managerList = new List<DESsprite>();



            // Enum.GetValues returns the values in ascending order, so managerList[0] is flap_0
            // and the indexes used in OnValue match the flap names.
            foreach (DESpipeManager enumValue in global::System.Enum.GetValues(typeof(DESpipeManager))) {

                DESsprite manager = GetTrans(enumValue.ToString()).GetComponent<DESsprite>();

                manager.SetEnum<DESpipeSprites>();

                managerList.Add(manager);

            }

        }



        // ----------------------------------------------------------

        // event

        // ----------------------------------------------------------



        private void OnStatus(DESevent eventObject) {

            DESpipeStatus status = GetStatus().GetValue<DESpipeStatus>();

            switch (status) {

                case DESpipeStatus.idle:

                    foreach (DESsprite manager in managerList) {

                        manager.SetDisplay(DESpipeSprites.pipe_flapClosed);

                    }

                    break;

            }

        }



        private void OnValue(DESevent<DESplugin> eventObject) {

            float value = eventObject.target.GetValue();



            // Opening all flaps first means that a falling value reopens flaps closed by an
            // earlier event.
            foreach (DESsprite manager in managerList) {

                manager.SetDisplay(DESpipeSprites.pipe_flapOpen);

            }



            // The thresholds sit at 1/8, 3/8, 5/8 and 7/8. A value of 0.1 leaves all four flaps
            // open, 0.5 closes flap_0 and flap_1, and 0.9 closes all four.
            if (value >= 0.125f) {

                managerList[0].SetDisplay(DESpipeSprites.pipe_flapClosed);

            }

            if (value >= 0.375f) {

                managerList[1].SetDisplay(DESpipeSprites.pipe_flapClosed);

            }

            if (value >= 0.625f) {

                managerList[2].SetDisplay(DESpipeSprites.pipe_flapClosed);

            }

            if (value >= 0.875f) {

                managerList[3].SetDisplay(DESpipeSprites.pipe_flapClosed);

            }

        }



        /// <summary>
        /// Unlike the idle status, which closes every flap, a null event leaves them all open.
        /// </summary>
        private void OnNull(DESevent<DESpluginMidi> eventObject) {

            foreach (DESsprite manager in managerList) {

                manager.SetDisplay(DESpipeSprites.pipe_flapOpen);

            }

        }



    }



}
