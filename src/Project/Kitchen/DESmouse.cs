/*
 * Runs the mouse-and-curtain sequence as a status machine. A touch while idle advances the status.
 * lightOn plays track 0 with the light curtain sprite, and when that sound ends the status jumps
 * at random to one of the remaining statuses. lightOff plays track 1 with the dark curtain and
 * returns to idle when its sound ends. Idle stops the audio and shows the dark curtain. Touches
 * outside idle are ignored, so one sequence runs to its end before the next can begin.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
    public class DESmouse : DESfigure
    {
        // Variables [ private ]
        #region Variables
        #region Private
        private enum DESmouseSprites
        {
            mouse_curtainDark,
            mouse_curtainLight
        }
        #endregion
        #endregion

        // Init [ override ]
        #region Init
        protected override void Init()
        {
            this.OnTouchEvent += this.OnTouch;
            this.GetStatus().SetEnum<DESmouseStatus>().OnStatusEvent += this.OnStatus;
            this.GetSprite().SetEnum<DESmouseSprites>();
            // Status changes here are chained from sound endings, not timers. A sound that ends in
            // any status other than lightOn or lightOff changes nothing in OnEnd.
            this.GetAudio().OnEndEvent += this.OnEnd;
        }
        #endregion

        // Events [ private ]
        #region Events
        #region Private
        private void OnStatus(DESevent eventObject)
        {
            DESmouseStatus enumValue = this.GetStatus().GetValue<DESmouseStatus>();
            if (enumValue == DESmouseStatus.idle)
            {
                this.GetAudio().SetStop();
                this.GetSprite().SetDisplay(DESmouseSprites.mouse_curtainDark);
            }
            else if (enumValue == DESmouseStatus.lightOn)
            {
                this.GetAudio().SetTrack(0).SetPlay();
                this.GetSprite().SetDisplay(DESmouseSprites.mouse_curtainLight);
            }
            else if (enumValue == DESmouseStatus.lightOff)
            {
                this.GetAudio().SetTrack(1).SetPlay();
                this.GetSprite().SetDisplay(DESmouseSprites.mouse_curtainDark);
            }
        }
        private void OnTouch(DESevent eventObject)
        {
            // Only the idle status reacts to touch, so tapping during a running sequence cannot
            // skip or restart it.
            if (this.GetStatus().IsValue(DESmouseStatus.idle))
                this.GetStatus().SetNext();
        }
        private void OnEnd(DESevent eventObject)
        {
            DESmouseStatus enumValue = this.GetStatus().GetValue<DESmouseStatus>();
            if (enumValue == DESmouseStatus.lightOn)
            {
                // After the light-on sound, the next status is escape, train or balloon, chosen at
                // random: SetRandom leaves out the statuses it is given.
                this.GetStatus().SetRandom(DESmouseStatus.idle, DESmouseStatus.lightOn, DESmouseStatus.lightOff);
            }
            else if (enumValue == DESmouseStatus.lightOff)
            {
                // The end of the light-off sound closes the cycle, and OnStatus then stops audio
                // and shows the dark curtain.
                this.GetStatus().SetValue(DESmouseStatus.idle);
            }
        }
        #endregion
        #endregion
    }
}
