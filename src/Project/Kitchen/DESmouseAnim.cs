/*
 * Plays the mouse's animated scenes for the escape, train and balloon statuses. Each one selects
 * the Mecanim state and sprite of the same name and starts audio track 2, 3 or 4 on the figure.
 * When the Mecanim state exits, the sprite is hidden and, unless the status is already idle, the
 * status moves to lightOff. Hiding the figure plays the escape state from normalized time 1. Going
 * idle clears the Mecanim state and hides the sprite.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
    public class DESmouseAnim : DESfigureAnim
    {
        // Init [ override ]
        #region Init
        protected override void Init()
        {
            this.GetStatus().OnStatusEvent += this.OnStatus;
            this.GetFigure().OnHideEvent += this.OnHide;
            // The sprite frames are indexed by the status enum itself, so SetDisplay(enumValue)
            // shows the frame of the same name.
            this.GetSprite().SetEnum<DESmouseStatus>();
            this.GetMecanim().OnExitEvent += this.OnExit;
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
                this.GetMecanim().SetNone();
                this.GetSprite().SetHide();
            }
            else if (enumValue == DESmouseStatus.escape || enumValue == DESmouseStatus.train || enumValue == DESmouseStatus.balloon)
            {
                // The status value also names the Mecanim state, so the three statuses need no
                // separate mapping.
                this.GetMecanim().SetState(enumValue).SetPlay();
                this.GetSprite().SetDisplay(enumValue);
                if (enumValue == DESmouseStatus.escape)
                {
                    this.GetFigure().GetAudio().SetTrack(2).SetPlay();
                }
                else if (enumValue == DESmouseStatus.train)
                {
                    this.GetFigure().GetAudio().SetTrack(3).SetPlay();
                }
                else if (enumValue == DESmouseStatus.balloon)
                {
                    this.GetFigure().GetAudio().SetTrack(4).SetPlay();
                }
            }
        }
        private void OnHide(DESevent eventObject)
        {
            // SetNorm(1f) starts the escape state at normalized time 1 instead of at its
            // beginning.
            this.GetMecanim().SetState(DESmouseStatus.escape).SetNorm(1f).SetPlay();
        }
        private void OnExit(DESevent eventObject)
        {
            this.GetSprite().SetHide();
            // If the status is already idle, the exit only hides the sprite and does not start the
            // lightOff sound.
            if (GetStatus().IsValue(DESmouseStatus.idle) == false)
                this.GetStatus().SetValue(DESmouseStatus.lightOff);
        }
        #endregion
        #endregion
    }
}
