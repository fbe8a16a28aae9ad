/*
 * Moves the chef's pupils and blinks the eyes. The tween drives only the right pupil: a random
 * shake in idle, or three fixed moves in play. SetApply listens on each group and places the left
 * pupil at 0.6 of the right pupil's offset. A separate invoke queue blinks during idle and is
 * paused during play. Show and hide start and stop both, and hide also restores the saved pupil
 * positions.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
    public class DESchefEyes : DESfigureAnim
    {
        private enum DESchefEyesSprites { closed, open }

        private Transform pupilLeft;
        private Transform pupilRight;

        private Vector3 positionLeft;
        private Vector3 positionRight;

        public DESchefEyes()
        {

        }

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnShowEvent += OnShow;
            GetFigure().OnHideEvent += OnHide;

            GetSprite().SetEnum<DESchefEyesSprites>();

            pupilLeft = GetTrans("chef_eyePupilL");
            pupilRight = GetTrans("chef_eyePupilR");

            // The rest positions are read before any tween moves the pupils, because SetApply
            // measures offsets from them.
            positionLeft = pupilLeft.localPosition;
            positionRight = pupilRight.localPosition;

            // Every group adds SetApply next to its position listener, so the left pupil follows
            // each update of the right pupil.
            GetTween().SetState(DESchefStatus.idle)
                .SetRepeat(-1).SetProp().SetTrans(pupilRight)
                .SetDelay(2f, 7f).SetDuration(0.02f, 1.3f)
                .SetListen(DEStweenListen.Shake(0.09f, pupilRight.localPosition))
                .SetListen(DEStweenListen.Setter(SetApply))
                .SetState(DESchefStatus.play).SetTrans(pupilRight)
                .SetProp(0.6f).SetListen(DEStweenListen.Target(DEStweenValue.pos, new Vector3(0.25f, -0.08f, 0f), true)).SetListen(DEStweenListen.Setter(SetApply))
                .SetProp(0.8f).SetListen(DEStweenListen.Target(DEStweenValue.pos, new Vector3(0.14f, -0.01f, 0f), true)).SetListen(DEStweenListen.Setter(SetApply))
                .SetProp(0.5f).SetListen(DEStweenListen.Target(DEStweenValue.pos, new Vector3(0.14f, -0.05f, 0f), true)).SetListen(DEStweenListen.Setter(SetApply));

            // The blink loop closes the eyes after a random 3 to 7s and opens them 0.25s later.
            // OnDelay displays each value.
            GetInvoke().SetQueue(-1).SetRandom(3f, 7f, DESchefEyesSprites.closed).SetDelay(0.25f, DESchefEyesSprites.open).OnDelayEvent += OnDelay;

            DEScache.Position(DEScacheType.save, pupilLeft);
            DEScache.Position(DEScacheType.save, pupilRight);
        }

        private void OnStatus(DESevent eventObject)
        {
            var status = GetStatus().GetValue<DESchefStatus>();
            GetTween().SetSelect(status).SetStart();

            switch (status)
            {
                case DESchefStatus.idle:
                    // The eyes are forced open on the return to idle, because play paused the
                    // blink queue and may have left them closed.
                    GetSprite().SetDisplay(DESchefEyesSprites.open);
                    GetInvoke().SetStart();
                    break;
                case DESchefStatus.play:
                    GetInvoke().SetPause();
                    break;
            }
        }

        private void OnShow(DESevent eventObject)
        {
            GetTween().SetSelect(DESchefStatus.idle).SetStart();
            GetInvoke().SetTrigger(DESchefEyesSprites.open).SetStart();
        }

        private void OnHide(DESevent eventObject)
        {
            GetTween().SetPause();
            GetInvoke().SetTrigger(DESchefEyesSprites.closed).SetPause();

            DEScache.Position(DEScacheType.restore, pupilLeft);
            DEScache.Position(DEScacheType.restore, pupilRight);
        }

        private void OnDelay(DESevent<DESinvoke> eventObject)
        {
            GetSprite().SetDisplay(eventObject.target.GetValue());
        }
            
         /// <summary>
         /// Only the right pupil's current position is used; calcObject and newValue are not read.
         /// Example: if the right pupil sits at positionRight + (0.1, -0.05, 0), the left pupil
         /// moves to positionLeft + (0.06, -0.03, 0).
         /// </summary>
         public void SetApply(iDEStweenCalc calcObject, float newValue)
        {
            var offset = pupilRight.localPosition - positionRight;
            pupilLeft.localPosition = positionLeft + offset*0.6f;
        }
    }
}
