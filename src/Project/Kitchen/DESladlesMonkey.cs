/*
 * A ladle that also shows a monkey. When its audio plays, the sprite fades to the monkey and a
 * 0.1-second invoke starts sampling the absolute rigidbody rotation. Once ten samples are held and
 * their average is below 2, the invoke pauses and the sprite fades back to the tail. Hiding the
 * figure also pauses the sampling and shows the tail at once.
 */
using UnityEngine;
using System.Collections.Generic;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Audio;

namespace landaRia.Project.Kitchen
{
    public class DESladlesMonkey : DESladlesAnim
    {
        // Variables [ private ]
        #region Variables
        #region Private
        private enum DESladlesSprite
        {
            tail,
            monkey
        }
        #region RotationSum
        private float rotationSum = 0f;
        private List<float> rotationList = null;
        #endregion
        #endregion
        #endregion

        // Init [ override ]
        #region Init
        protected override void Init()
        {
            base.Init();
            // base.Init already subscribes the base class's OnHide, so on hide both that reset and
            // this sprite reset run.
            GetFigure().OnHideEvent += this.OnHide;
            this.GetSprite().SetEnum<DESladlesSprite>();
            this.GetAudio().OnPlayEvent += this.OnPlay;
            this.GetInvoke().SetDelay(0.1f).SetRepeat(-1).OnDelayEvent += this.OnDelay;
        }
        #endregion

        // Events [ private ]
        #region Events
        #region Private
        private void OnPlay(DESevent eventObject)
        {
            this.GetSprite().SetFadeIn(0.1f, DESladlesSprite.monkey);
            this.GetInvoke().SetStart();
            // A fresh list on every play keeps samples from an earlier swing out of the ten-sample
            // window.
            this.rotationList = new List<float>();
        }
        private void OnHide(DESevent eventObject)
        {
            this.GetInvoke().SetPause();
            this.GetSprite().SetDisplay(DESladlesSprite.tail);
        }
        private void OnDelay(DESevent eventObject)
        {
            this.rotationList.Add(Mathf.Abs(this.rigidBody.rotation));
            // Dropping the oldest entry keeps a sliding window of the last ten samples.
            if (this.rotationList.Count > 10)
                this.rotationList.RemoveAt(0);
            this.rotationSum = 0f;
            foreach (float rotation in this.rotationList)
            {
                this.rotationSum += rotation;
            }
            // The sum is always divided by 10, even with fewer samples, but the test below only
            // acts once there are ten. Example: ten samples of 1.5 sum to 15, giving 1.5, which is
            // below 2, so the tail returns.
            this.rotationSum /= 10f;
            if (this.rotationList.Count == 10 && this.rotationSum < 2f)
            {
                this.GetInvoke().SetPause();
                this.GetSprite().SetFadeIn(0.1f, DESladlesSprite.tail);
            }
        }
        #endregion
        #endregion
    }
}
