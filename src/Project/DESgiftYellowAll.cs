/*
 * Launches the gift body upward with a random force when the status becomes play, and runs a
 * looping scale tween only while the body is rising. A hide event pauses the tween and puts the
 * body back at its recorded start position with zero velocity. A switch event sets a flag that
 * makes FixedUpdate damp the upward velocity on each physics step until the body starts to fall.
 * FixedUpdate starts the tween on upward velocity and pauses it on downward velocity.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project
{
    public class DESgiftYellowAll : DESfigureAnim
    {
        protected Rigidbody2D rigidGift;
        private Vector3 startPos;
        private bool isReset;

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnHideEvent += OnHide;
            GetFigure().OnSwitchEvent += OnSwitch;
            rigidGift = GetComponent<Rigidbody2D>();
            // Recorded once in Init, so every hide returns the body to where it began in the
            // scene.
            startPos = transform.position;

            GetTween().SetTrans("living_gift_yellow_xmas").SetRepeat(-1).SetProp(0.5f).SetLoop(0.25F).
                SetListen(
                DEStweenListen.Target(DEStweenValue.scaleX, 1f, 0.95f)
                );
        }

        private void OnStatus(DESevent eventObject)
        {
            if (GetStatus().IsValue(DESyellowGiftStatus.play))
            {
                // With integer arguments Unity's Random.Range excludes the maximum, so the upward
                // force is a whole number from 20 to 59.
                rigidGift.AddForce(Vector3.up*Random.Range(20, 60));
                GetTween().SetStart();
            }
        }

        private void OnHide(DESevent eventObject)
        {
            GetTween().SetPause();
            isReset = false;
            rigidGift.position = startPos;
            rigidGift.velocity = Vector2.zero;
        }

        private void OnSwitch(DESevent eventObject)
        {
            isReset = true;
        }

        private void FixedUpdate()
        {
            // A body at rest changes nothing here: the reset flag and the tween state are kept as
            // they are until it moves again.
            if (rigidGift.velocity.y == 0) return;

            if (isReset)
            {
                if (rigidGift.velocity.y > 0)
                {
                    // Each step keeps 92% of the velocity, e.g. 10 becomes 9.2 and then about
                    // 8.46. This alone never reaches zero, so the flag is cleared in the else
                    // branch once the vertical velocity stops being positive.
                    rigidGift.velocity *= 0.92f;
                }
                else isReset = false;
            }

            if (rigidGift.velocity.y > 0)
            {
                if (!GetTween().IsRunning()) GetTween().SetStart();
            }
            else
            {
                if (rigidGift.velocity.y < 0)
                {
                    if (GetTween().IsRunning()) GetTween().SetPause();
                }
            }
        }
    }
}
