/*
 * Turns the knife figure on and off by touch. Each touch advances the status, and the status
 * handler either stops the audio and shows the idle knife sprite or plays the audio and shows the
 * playing sprite.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
    public class DESknife : DESfigure
    {
        // Variables [ private ]
        #region Variables
        #region Private
        private enum DESknifeSprites
        {
            knife_idle,
            knife_play
        }
        #endregion
        #endregion

        // Init [ override ]
        #region Init
        protected override void Init()
        {
            this.OnTouchEvent += this.OnTouch;
            // Registering DESknifeStatus lets SetNext in OnTouch step through its values. OnStatus
            // acts only on idle and play, so any other value leaves audio and sprite as they were.
            this.GetStatus().SetEnum<DESknifeStatus>().OnStatusEvent += this.OnStatus;
            this.GetSprite().SetEnum<DESknifeSprites>();
        }
        #endregion

        // Events [ private ]
        #region Events
        #region Private
        private void OnStatus(DESevent eventObject)
        {
            DESknifeStatus enumValue = this.GetStatus().GetValue<DESknifeStatus>();
            if (enumValue == DESknifeStatus.idle)
            {
                this.GetAudio().SetStop();
                this.GetSprite().SetDisplay(DESknifeSprites.knife_idle);
            }
            else if (enumValue == DESknifeStatus.play)
            {
                this.GetAudio().SetPlay();
                this.GetSprite().SetDisplay(DESknifeSprites.knife_play);
            }
        }
        private void OnTouch(DESevent eventObject)
        {
            // Every touch advances the status one value, whatever the current state. OnStatus then
            // turns the new value into sound and sprite changes.
            this.GetStatus().SetNext();
        }
        #endregion
        #endregion
    }
}
