/*
 * Switches the hen's beak sprite between open and closed in time with the parent hen's MIDI audio
 * plugin: each value event opens the beak, and a null event or a short delayed invoke closes it.
 * The sprite starts hidden and is hidden again when the status returns to idle. Entering the hen
 * status starts the delay, so the beak shows closed shortly after the hen appears.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Audio;

namespace landaRia.Project.Kitchen
{
    public class DESfridgeHenBeak : DESfigureAnim
    {
        // Variables [ private ]
        #region Variables
        #region Private
        private enum DESfridgeHenBeakSprites
        {
            closed,
            open
        }
        #endregion
        #endregion

        // Init [ override ]
        #region Init
        protected override void Init()
        {
            this.GetStatus().OnStatusEvent += this.OnStatus;
            // Frames are indexed by DESfridgeHenBeakSprites (closed, open), and nothing is
            // displayed until a MIDI event or the delay picks a frame.
            this.GetSprite().SetEnum<DESfridgeHenBeakSprites>().SetHide();
            this.GetParent<DESfridgeHen>().GetSprite().SetConflict(this.GetSprite());
            DESpluginMidi plugin = this.GetParent<DESfridgeHen>().GetAudio().GetPlugin<DESpluginMidi>();
            plugin.OnValueEvent += this.OnValue;
            plugin.OnNullEvent += this.OnNull;
            // The 0.1-second delay is only set up here. OnStatus starts it on the hen status, and
            // OnDelay then shows the closed frame.
            this.GetInvoke().SetDelay(0.1f).OnDelayEvent += this.OnDelay;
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
                this.GetSprite().SetHide();
            }
            else if (enumValue == DESfridgeStatus.hen)
            {
                this.GetInvoke().SetStart();
            }
        }
        private void OnValue(DESevent<DESplugin> eventObject)
        {
            // Every MIDI value reopens the beak. Only the null event or the delay closes it again.
            this.GetSprite().SetDisplay(DESfridgeHenBeakSprites.open);
        }
        private void OnNull(DESevent<DESpluginMidi> eventObject)
        {
            this.GetSprite().SetDisplay(DESfridgeHenBeakSprites.closed);
        }
        private void OnDelay(DESevent eventObject)
        {
            this.GetSprite().SetDisplay(DESfridgeHenBeakSprites.closed);
        }
        #endregion
        #endregion
    }
}
