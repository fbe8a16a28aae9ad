/*
 * Wiggles the owl's two tufts, owl_shockL and owl_shockR, with looping rotZ tweens chosen either
 * by a repeating timer or by the audio plugin value. Init builds one tween group with left, right
 * and both states, plus a timer whose OnDelay picks right or both at random. The idle status and
 * OnShow start the timer, and the play status pauses it. OnValue selects left on exactly 0, both
 * inside 0.5 to 0.6 and right on exactly 1, and leaves the running state alone otherwise. OnHide
 * pauses the tween and the timer and restores the rotations saved in Init.
 */
using UnityEngine;







using landaRia.Utilities.Core;


using landaRia.Utilities.Events;


using landaRia.Utilities.Manager;

using landaRia.Utilities.Tween;


using landaRia.Utilities.Audio;






namespace landaRia.Project.Kitchen {
    public class DESowlShocks : DESfigureAnim {



        // ----------------------------------------------------------

        // init

        // ----------------------------------------------------------



        protected override void Init() {

            GetStatus().OnStatusEvent += OnStatus;



            GetFigure().OnShowEvent += OnShow;

            GetFigure().OnHideEvent += OnHide;



            GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;



            GetTween()

                .SetState(DEStweenNames.left)

                    .SetTrans("owl_shockL")

                    .SetProp(0.5f)

                    .SetLoop()

                    .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 20.0f))

                .SetState(DEStweenNames.right)

                    .SetTrans("owl_shockR")

                    .SetProp(0.5f)

                    .SetLoop()

                    .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -20.0f))

                .SetState(DEStweenNames.both)

                    .SetTime().SetTrans("owl_shockL").SetProp(0.5f).SetLoop()

                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -30.0f))

                    .SetTime().SetTrans("owl_shockR").SetProp(0.5f).SetLoop()

                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 30.0f));



            GetInvoke()

                .SetRandom(1.0f, 3.0f)

                .SetRepeat()

                .OnDelayEvent += OnDelay;



            DEScache.Rotation(DEScacheType.save, GetTrans("owl_shockL"));

            DEScache.Rotation(DEScacheType.save, GetTrans("owl_shockR"));

        }



        // ----------------------------------------------------------

        // event

        // ----------------------------------------------------------



        private void OnStatus(DESevent eventObject) {

            DESowlStatus status = GetStatus().GetValue<DESowlStatus>();

            switch (status) {

                case DESowlStatus.idle:

                    // The idle wiggle runs only in the idle; in play the audio level drives the
                    // tufts instead.
                    GetInvoke().SetStart();

                    break;



                case DESowlStatus.play:

                    GetInvoke().SetPause();

                    break;

            }

        }



        /// <summary>
        /// Starts the timer on every show, whatever the current status is.
        /// </summary>
        private void OnShow(DESevent eventObject) {

            GetInvoke().SetStart();

        }



        private void OnHide(DESevent eventObject) {

            GetTween().SetPause();

            GetInvoke().SetPause();



            DEScache.Rotation(DEScacheType.restore, GetTrans("owl_shockL"));

            DEScache.Rotation(DEScacheType.restore, GetTrans("owl_shockR"));

        }



        private void OnDelay(DESevent<DESinvoke> eventObject) {

            // A coin flip between right and both; left is reached only through OnValue when the
            // value is exactly 0.
            GetTween().SetSelect(Random.value > 0.5f ? DEStweenNames.right : DEStweenNames.both).SetStart();

        }



        private void OnValue(DESevent<DESplugin> eventObject) {

            float value = eventObject.target.GetValue();

            // These are exact float comparisons, so values such as 0.01 or 0.99 select nothing and
            // the current state keeps looping.
            if (value == 0.0f) {

                GetTween().SetSelect(DEStweenNames.left).SetStart();

            } else if (value > 0.5f && value < 0.6f) {

                GetTween().SetSelect(DEStweenNames.both).SetStart();

            } else if (value == 1.0f) {

                GetTween().SetSelect(DEStweenNames.right).SetStart();

            }

        }



    }



}
