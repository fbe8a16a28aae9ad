/*
 * Turns the owl's sound on and off by touch: each touch advances DESowlStatus, and the status
 * handler plays the figure's audio on play and stops it on idle.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
    public class DESowl : DESfigure
    {
        // Init [ override ]
        #region Init
        protected override void Init()
        {
            this.OnTouchEvent += this.OnTouch;
            // OnStatus handles only idle and play, so any other status value leaves the audio
            // unchanged.
            this.GetStatus().SetEnum<DESowlStatus>().OnStatusEvent += this.OnStatus;
        }
        #endregion

        // Events [ private ]
        #region Events
        #region Private
        private void OnStatus(DESevent eventObject)
        {
            DESowlStatus enumValue = this.GetStatus().GetValue<DESowlStatus>();
            if (enumValue == DESowlStatus.idle)
            {
                this.GetAudio().SetStop();
            }
            else if (enumValue == DESowlStatus.play)
            {
                this.GetAudio().SetPlay();
            }
        }
        private void OnTouch(DESevent eventObject)
        {
            this.GetStatus().SetNext();
        }
        #endregion
        #endregion
    }
}
