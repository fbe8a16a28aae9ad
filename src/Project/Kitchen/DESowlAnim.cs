/*
 * Animates the owl's body, bottles and wings from the figure's audio plugin value. Init subscribes
 * to the status, hide and plugin value events. It then builds a default tween group for corpus,
 * bottles and wings and a move tween group with four selectable bottle states, and saves the
 * starting transforms. OnValue maps each value to new corpus and bottle targets through Lerp,
 * restarts the default tween and picks a move state by value band, while OnStatus resets to an
 * idle pose or shows the sprites. OnHide pauses both groups and restores the saved transforms, so
 * Init must run before any of these events.
 */
using UnityEngine;







using landaRia.Utilities.Core;


using landaRia.Utilities.Events;


using landaRia.Utilities.Manager;

using landaRia.Utilities.Tween;


using landaRia.Utilities.Audio;






namespace landaRia.Project.Kitchen {
    /// <summary>
    /// Sprites, both tween groups and the cached transforms are all looked up by owl_ transform
    /// names, so renaming a child object breaks the string lookups in Init and OnHide.
    /// </summary>
    public class DESowlAnim : DESfigureAnim {



        // ----------------------------------------------------------

        // private definition

        // ----------------------------------------------------------



        private enum DESowlSprites {owl_corpus, owl_wing_left, owl_wing_right}

        /// <summary>
        /// States of the move tween. none levels both bottles, bottleB lifts and tilts owl_bottleB
        /// to 8 on rotZ, bottleC tilts owl_bottleC to -5, and both tilts them opposite ways at -8
        /// and 5.
        /// </summary>
        private enum DESowlTweens {none, bottleB, bottleC, both}



        // ----------------------------------------------------------

        // private member

        // ----------------------------------------------------------



        private DEStweenCalcVector corpusPosition;

        /// <summary>
        /// The listener objects are kept after Init so OnStatus and OnValue can move their targets
        /// before restarting the default tween. corpusPosition drives owl_corpus and
        /// bottlesPosition drives owl_bottles.
        /// </summary>
        private DEStweenCalcVector bottlesPosition;



        // ----------------------------------------------------------

        // init

        // ----------------------------------------------------------



        protected override void Init() {

            GetStatus().OnStatusEvent += OnStatus;

            GetFigure().OnHideEvent += OnHide;



            // Sprites are registered from DESowlSprites and stay hidden until the play status
            // shows them.
            GetSprite().SetEnum<DESowlSprites>().SetHide();



            GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;



            corpusPosition = DEStweenListen.Target(DEStweenValue.move, Vector3.zero, true);

            bottlesPosition = DEStweenListen.Target(DEStweenValue.move, Vector3.zero, true);

            // In the default tween, corpus and bottles ease with BackOut toward the shared
            // listener targets, while each wing takes a random posY inside its own range, such as
            // -0.07 to -0.13 for the left wing.
            GetTween()

                .SetTime().SetProp(0.2f).SetTrans(DESowlSprites.owl_corpus.ToString())

                .SetEase(new DESeasingMethod(DESeasing.BackOut)).SetListen(corpusPosition)

                .SetTime().SetProp(0.2f).SetTrans("owl_bottles")

                .SetEase(new DESeasingMethod(DESeasing.BackOut)).SetListen(bottlesPosition)

                .SetTime().SetProp(0.1f).SetTrans(DESowlSprites.owl_wing_left.ToString())

                .SetListen(DEStweenListen.Random(DEStweenValue.posY, -0.07f, -0.13f))

                .SetTime().SetProp(0.1f).SetTrans(DESowlSprites.owl_wing_right.ToString())

                .SetListen(DEStweenListen.Random(DEStweenValue.posY, -0.09f, -0.14f));

            // Each state gives owl_bottleB and owl_bottleC their own posY and rotZ targets, and
            // OnStatus and OnValue choose one with SetSelect before calling SetStart.
            GetTween(DEStweenNames.move)

                .SetState(DESowlTweens.none)

                    .SetTime().SetProp(0.1f).SetTrans("owl_bottleB")

                        .SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.02f, true))

                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 0.0f, true))

                    .SetProp(0.1f).SetTrans("owl_bottleC")

                        .SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.0f, true))

                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 0.0f, true))

                .SetState(DESowlTweens.bottleB)

                    .SetTime().SetProp(0.1f).SetTrans("owl_bottleB")

                        .SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.03f, true))

                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 8.0f, true))

                    .SetProp(0.1f).SetTrans("owl_bottleC")

                        .SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.0f, true))

                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 0.0f, true))

                .SetState(DESowlTweens.bottleC)

                    .SetTime().SetProp(0.1f).SetTrans("owl_bottleB")

                        .SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.02f, true))

                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 0.0f, true))

                    .SetProp(0.1f).SetTrans("owl_bottleC")

                        .SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.01f, true))

                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -5.0f, true))

                .SetState(DESowlTweens.both)

                    .SetTime().SetProp(0.1f).SetTrans("owl_bottleB")

                        .SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.02f, true))

                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -8.0f, true))

                    .SetProp(0.1f).SetTrans("owl_bottleC")

                        .SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.02f, true))

                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 5.0f, true));



            // Every transform saved here is restored in OnHide, so a newly tweened object needs
            // both a save call here and a matching restore call there.
            DEScache.Move(DEScacheType.save, GetTrans(DESowlSprites.owl_corpus.ToString()));

            DEScache.Move(DEScacheType.save, GetTrans("owl_bottles"));

            DEScache.Move(DEScacheType.save, GetTrans("owl_bottleB"));

            DEScache.Move(DEScacheType.save, GetTrans("owl_bottleC"));

            DEScache.Position(DEScacheType.save, GetTrans(DESowlSprites.owl_wing_left.ToString()));

            DEScache.Position(DEScacheType.save, GetTrans(DESowlSprites.owl_wing_right.ToString()));

        }



        // ----------------------------------------------------------

        // event

        // ----------------------------------------------------------



        private void OnStatus(DESevent eventObject) {

            DESowlStatus status = GetStatus().GetValue<DESowlStatus>();

            switch (status) {

                case DESowlStatus.idle:

                    GetSprite().SetHide();



                    // Idle pose: body centred and bottles at their resting offset, with no tilt.
                    corpusPosition.SetTarget().SetValue(new Vector3(0.0f, 0.0f, 0.0f));

                    bottlesPosition.SetTarget().SetValue(new Vector3(-0.03f, -0.22f, 0.0f));



                    // Start the tweens toward the idle pose so the figure settles even while
                    // hidden.
                    GetTween().SetStart();

                    GetTween(DEStweenNames.move).SetSelect(DESowlTweens.none).SetStart();

                    break;



                // Play only shows the sprites, and from then on the pose comes from OnValue.
                case DESowlStatus.play:

                    GetSprite().SetShow();

                    break;

            }

        }



        /// <summary>
        /// Stops both tween groups first, then restores every transform saved in Init.
        /// </summary>
        private void OnHide(DESevent eventObject) {

            GetTween().SetPause();

            GetTween(DEStweenNames.move).SetPause();



            DEScache.Move(DEScacheType.restore, GetTrans(DESowlSprites.owl_corpus.ToString()));

            DEScache.Move(DEScacheType.restore, GetTrans("owl_bottles"));

            DEScache.Move(DEScacheType.restore, GetTrans("owl_bottleB"));

            DEScache.Move(DEScacheType.restore, GetTrans("owl_bottleC"));

            DEScache.Position(DEScacheType.restore, GetTrans(DESowlSprites.owl_wing_left.ToString()));

            DEScache.Position(DEScacheType.restore, GetTrans(DESowlSprites.owl_wing_right.ToString()));

        }



        private void OnValue(DESevent<DESplugin> eventObject) {

            // Vector3.Lerp clamps this value to the 0 to 1 range, and the bands below also assume
            // that range.
            float value = eventObject.target.GetValue();



            // At value 0 the corpus goes to (-0.23, 0, 4), at 1 it goes to (0.23, 0, -4), and at
            // 0.5 it goes to (0, 0, 0), the same target as idle. At 0.5 the bottles go to (-0.03,
            // -0.305, 0).
            corpusPosition.SetTarget().SetValue(Vector3.Lerp(new Vector3(-0.23f, 0, 4), new Vector3(0.23f, 0, -4), value));

            bottlesPosition.SetTarget().SetValue(Vector3.Lerp(new Vector3(0.07f, -0.33f, -4), new Vector3(-0.13f, -0.28f, 4), value));



            // Restarts on every value so the body keeps following the newly set targets.
            GetTween().SetStart();



            // The bands are open at both ends, so 0.15 selects bottleB, 0.5 selects both and 0.75
            // selects bottleC. Exactly 0.1, 0.3 or 0.9 falls through to none.
            if (value > 0.1f && value < 0.2f) {

                GetTween(DEStweenNames.move).SetSelect(DESowlTweens.bottleB).SetStart();

            } else if (value > 0.4f && value < 0.6f) {

                GetTween(DEStweenNames.move).SetSelect(DESowlTweens.both).SetStart();

            } else if (value > 0.7f && value < 0.8f) {

                GetTween(DEStweenNames.move).SetSelect(DESowlTweens.bottleC).SetStart();

            } else {

                GetTween(DEStweenNames.move).SetSelect(DESowlTweens.none).SetStart();

            }

        }



    }



}
