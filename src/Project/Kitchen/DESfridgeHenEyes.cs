/*
 * Makes the hen's pupils wobble after every fourth MIDI value from the parent hen's audio plugin.
 * Only the left pupil is tweened: first a shaking phase, then a phase targeting its saved start
 * position. SetApply is attached as a setter to both phases and copies the left pupil's offset
 * onto the right pupil, so both eyes move together. When the status goes idle, the tween is paused
 * and both pupils snap back to the positions saved in Init.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Audio;

namespace landaRia.Project.Kitchen
{
    public class DESfridgeHenEyes : DESfigureAnim
    {
        // Variables [ private ]
        #region Variables
        #region Private
        private Transform pupilLeft = null;
        private Transform pupilRight = null;
        private Vector3 positionLeft = Vector3.zero;
        private Vector3 positionRight = Vector3.zero;
        /// <summary>
        /// Counts MIDI value events since the tween last started. OnValue resets it to zero each
        /// time it starts the tween.
        /// </summary>
        private int triggerCount = 0;
        #endregion
        #endregion

        // Init [ override ]
        #region Init
        protected override void Init()
        {
            this.GetStatus().OnStatusEvent += this.OnStatus;
            this.GetParent<DESfridgeHen>().GetAudio().GetPlugin<DESpluginMidi>().OnValueEvent += this.OnValue;
            this.pupilLeft = this.GetTrans("henL_eyePupilL");
            this.pupilRight = this.GetTrans("henL_eyePupilR");
            // Rest positions are captured once, before any tween moves the pupils. The return
            // phase, the idle reset and SetApply's offset all measure from them.
            this.positionLeft = this.pupilLeft.localPosition;
            this.positionRight = this.pupilRight.localPosition;
            // Two phases on the left pupil: an ElasticOut phase with a 0.05 shake, then a 0.5
            // phase aimed back at positionLeft. Each phase also calls SetApply so the right pupil
            // follows.
            this.GetTween().SetTrans(this.pupilLeft).SetProp().SetDuration(0.5f, 1.2f).SetEase(new DESeasingMethod(DESeasing.ElasticOut)).SetListen(DEStweenListen.Shake(0.05f)).SetListen(DEStweenListen.Setter(this.SetApply)).SetProp(0.5f).SetListen(DEStweenListen.Target(DEStweenValue.pos, this.positionLeft, true)).SetListen(DEStweenListen.Setter(this.SetApply));
        }
        #endregion

        // Events [ private ]
        #region Events
        #region Private
        private void OnStatus(DESevent eventObject)
        {
            DESfridgeStatus enumValue = this.GetStatus().GetValue<DESfridgeStatus>();
            if (enumValue == DESfridgeStatus.idle)
            {
                this.GetTween().SetPause();
                this.pupilLeft.localPosition = this.positionLeft;
                this.pupilRight.localPosition = this.positionRight;
            }
        }
        private void OnValue(DESevent<DESplugin> eventObject)
        {
            this.triggerCount++;
            // Example: values one to three only raise the count. The fourth makes it 4, which is
            // greater than 3, so the tween starts and the count resets to 0.
            if (this.triggerCount > 3)
            {
                this.GetTween().SetStart();
                this.triggerCount = 0;
            }
        }
        #endregion
        #endregion

        // SetApply [ public ]
        #region SetApply
        public void SetApply(iDEStweenCalc calcObject, float newValue)
        {
            // The right pupil's position is its own start plus the left pupil's offset. If the
            // left pupil has moved by (0.02, -0.01, 0), the right one is placed at positionRight +
            // (0.02, -0.01, 0).
            Vector3 offset = pupilLeft.localPosition - this.positionLeft;
            this.pupilRight.localPosition = this.positionRight + offset;
        }
        #endregion
    }
}
