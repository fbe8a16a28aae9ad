/*
 * Moves the owl's two pupils as Rigidbody2D bodies, using random gravity and impulses on each
 * audio plugin value. Init finds the bodies on owl_pupilL and owl_pupilR, sets continuous
 * collision detection and saves their positions. The idle status freezes them as static bodies,
 * and the play status restores the saved positions, makes them dynamic and resets the shared sign
 * factor. OnValue may flip that factor, which sets the sign of both gravity and the vertical
 * impulses, so the pupils can drift up or down.
 */
using UnityEngine;







using landaRia.Utilities.Core;


using landaRia.Utilities.Events;


using landaRia.Utilities.Manager;

using landaRia.Utilities.Tween;


using landaRia.Utilities.Audio;






namespace landaRia.Project.Kitchen {
    public class DESowlPupil : DESfigureAnim {



        // ----------------------------------------------------------

        // private

        // ----------------------------------------------------------



        private Rigidbody2D rigidL;

        private Rigidbody2D rigidR;



        /// <summary>
        /// Sign shared by gravityScale and the vertical impulses: 1 keeps normal downward gravity
        /// and -1 reverses both. It persists between OnValue calls until play resets it.
        /// </summary>
        private float factor = 1.0f;



        // ----------------------------------------------------------

        // init

        // ----------------------------------------------------------



        protected override void Init() {

            GetStatus().OnStatusEvent += OnStatus;



            GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;



            Transform transL = GetTrans("owl_pupilL");

            Transform transR = GetTrans("owl_pupilR");



            // Both pupil objects must carry a Rigidbody2D, because the results are used without a
            // null check.
            rigidL = transL.GetComponent<Rigidbody2D>();

            rigidR = transR.GetComponent<Rigidbody2D>();



            rigidL.collisionDetectionMode = CollisionDetectionMode2D.Continuous;

            rigidR.collisionDetectionMode = CollisionDetectionMode2D.Continuous;



            DEScache.Position(DEScacheType.save, transL);

            DEScache.Position(DEScacheType.save, transR);

        }



        // ----------------------------------------------------------

        // event

        // ----------------------------------------------------------



        private void OnStatus(DESevent eventObject) {

            DESowlStatus status = GetStatus().GetValue<DESowlStatus>();

            switch (status) {

                case DESowlStatus.idle:

                    // Static bodies freeze the pupils in the idle so gravity does not drop them.
                    rigidL.bodyType = RigidbodyType2D.Static;

                    rigidR.bodyType = RigidbodyType2D.Static;

                    break;

                case DESowlStatus.play:

                    // Each start of play puts the pupils back at the positions saved in Init
                    // before they turn dynamic again.
                    DEScache.Position(DEScacheType.restore, GetTrans("owl_pupilL"));

                    DEScache.Position(DEScacheType.restore, GetTrans("owl_pupilR"));



                    rigidL.bodyType = RigidbodyType2D.Dynamic;

                    rigidR.bodyType = RigidbodyType2D.Dynamic;

                    factor = 1.0f;

                    break;

            }

        }



        private void OnValue(DESevent<DESplugin> eventObject) {

            // About one value in four redraws the factor, and that redraw picks -1 or 1 with even
            // odds, so most calls keep the current sign.
            if (Random.value <= 0.25f) {

                factor = Random.value > 0.5f ? -1.0f : 1.0f;

            }



            // For example, a draw of 0.8 with factor -1 gives a gravityScale of -0.8, so that
            // pupil falls upward.
            rigidL.gravityScale = Random.Range(0.4f, 1.3f) * factor;

            rigidR.gravityScale = Random.Range(0.4f, 1.3f) * factor;



            float forceV = Random.Range(2.0f, 5.0f);

            float forceH = Random.Range(2.0f, 5.0f);



            float forceHL = Random.Range(1.0f, 6.0f);

            float forceHR = Random.Range(1.0f, 6.0f);



            float value = eventObject.target.GetValue();

            // At 0.25 the pupils are pushed toward each other, and at 0.55 they are pushed apart.
            // At 0.75 they are only pushed vertically, by factor. Any other value, such as 0.1 or
            // 0.9, sends each pupil vertically and outward, with the left pupil using forceV and
            // the right one forceH for the vertical part.
            if (value > 0.2f && value < 0.3f) {

                rigidL.AddForce(Vector3.right * forceHL, ForceMode2D.Impulse);

                rigidR.AddForce(Vector3.left * forceHR, ForceMode2D.Impulse);

            } else if (value > 0.5f && value < 0.6f) {

                rigidL.AddForce(Vector3.left * forceHL, ForceMode2D.Impulse);

                rigidR.AddForce(Vector3.right * forceHR, ForceMode2D.Impulse);

            } else if (value > 0.7f && value < 0.8f) {

                rigidL.AddForce(Vector3.up * factor * forceV, ForceMode2D.Impulse);

                rigidR.AddForce(Vector3.up * factor * forceH, ForceMode2D.Impulse);

            } else {

                rigidL.AddForce(((Vector3.up * factor * forceV) + (Vector3.left * forceHL)), ForceMode2D.Impulse);

                rigidR.AddForce(((Vector3.up * factor * forceH) + (Vector3.right * forceHR)), ForceMode2D.Impulse);

            }

        }



    }



}
