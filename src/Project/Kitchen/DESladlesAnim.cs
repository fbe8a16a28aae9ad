/*
 * Drives one ladle with a 2D rigidbody and sound. A touch with no touch object plays with a 50%
 * chance. A touch whose object name contains this object's name after its first two characters
 * always plays: the audio starts, the status becomes play and a sideways impulse pushes the body.
 * A switch event starts a 3-second ElasticOut tween that brings the angular velocity from its
 * current value down to zero. A hide event stops the tween and the spin and restores the saved
 * rotation. When a sound ends, the status goes back to idle only if no ladle child of the figure
 * is still playing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Audio;

namespace landaRia.Project.Kitchen
{
    public class DESladlesAnim : DESfigureAnim
    {
        // Variables [ protected ]
        #region Variables
        #region Protected
        protected Rigidbody2D rigidBody = null;
        #endregion
        #endregion

        // Init [ override ]
        #region Init
        protected override void Init()
        {
            this.GetStatus().OnStatusEvent += this.OnStatus;
            this.GetFigure().OnTouchEvent += this.OnTouch;
            this.GetFigure().OnHideEvent += this.OnHide;
            this.GetAudio().OnEndEvent += this.OnEnd;
            this.GetFigure().OnSwitchEvent += this.OnSwitch;
            // Float calc: GetStart reads the current angular velocity as the start value, the
            // target is 0, and SetApply writes each tweened value back to the body.
            iDEStweenCalc calc = DEStween.Float().SetStart().SetGetter(this.GetStart).SetRepeat().SetTarget().SetValue(0f).SetSetter(this.SetApply);
            this.GetTween().SetProp(3f).SetEase(new DESeasingMethod(DESeasing.ElasticOut)).SetListen(calc);
            this.rigidBody = GetComponent<Rigidbody2D>();
            // The rotation is saved once here, and OnHide restores it.
            DEScache.Rotation(DEScacheType.save, base.transform);
        }
        #endregion

        // Events [ private ]
        #region Events
        #region Private
        private void OnStatus(DESevent eventObject)
        {
            DESladlesStatus enumValue = this.GetStatus().GetValue<DESladlesStatus>();
            if (enumValue == DESladlesStatus.idle)
            {
                this.GetAudio().SetStop();
            }
        }
        private void OnHide(DESevent eventObject)
        {
            this.GetTween().SetPause();
            this.rigidBody.angularVelocity = 0f;
            // The body is made Static while the saved rotation is put back, then Dynamic again.
            // With angular velocity already zero, it resumes from rest at the saved angle.
            this.rigidBody.bodyType = RigidbodyType2D.Static;
            DEScache.Rotation(DEScacheType.restore, base.transform);
            this.rigidBody.bodyType = RigidbodyType2D.Dynamic;
        }
        private void OnSwitch(DESevent eventObject)
        {
            this.GetTween().SetStart();
        }
        private void OnTouch(DESevent eventObject)
        {
            // Substring(2) drops the first two characters of this object's name. A name exactly
            // two characters long yields an empty string, which every name contains, and a shorter
            // name makes Substring throw.
            if ((GetFigure().GetTouch() == null && UnityEngine.Random.value < 0.5f) || (GetFigure().GetTouch() != null && GetFigure().GetTouch().name.Contains(name.Substring(2))))
            {
                this.GetTween().SetPause();
                this.GetAudio().SetPlay();
                this.GetStatus().SetValue(DESladlesStatus.play);
                // The push follows the sign of the angular velocity: negative pushes left, and
                // zero or positive pushes right, as an impulse of size 0.3.
                Vector3 dir = this.rigidBody.angularVelocity < 0f ? Vector3.left : Vector3.right;
                this.rigidBody.AddForce(dir * 0.3f, ForceMode2D.Impulse);
            }
        }
        private void OnEnd(DESevent eventObject)
        {
            // Checks every DESladlesAnim child of the figure, including this one. If any audio
            // source is still playing, the early return leaves the status at play.
            List<DESladlesAnim> sounds = GetFigure().GetChildren<DESladlesAnim>();
            foreach (DESladlesAnim sound in sounds)
            {
                if (sound.GetAudio().GetSource().isPlaying)
                    return;
            }
            this.GetStatus().SetValue(DESladlesStatus.idle);
        }
        #endregion
        #endregion

        // Getter & Setter [ private ]
        #region Getter & Setter
        private float? GetStart(iDEStweenCalc calcObject)
        {
            return this.rigidBody.angularVelocity;
        }
        private void SetApply(iDEStweenCalc calcObject, float newValue)
        {
            this.rigidBody.angularVelocity = newValue;
        }
        #endregion
    }
}
