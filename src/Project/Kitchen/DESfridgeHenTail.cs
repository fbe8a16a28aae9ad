/*
 * Wags the hen's tail. While the status is hen, an invoke fires after a random 1 to 3 second wait,
 * and each firing starts a rotation tween of the tail transform between 15 and -15 on Z. Going
 * idle pauses both the invoke and any wag in progress.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Audio;

namespace landaRia.Project.Kitchen
{
    public class DESfridgeHenTail : DESfigureAnim
    {
        // Init [ override ]
        #region Init
        protected override void Init()
        {
            this.GetStatus().OnStatusEvent += this.OnStatus;
            // Each wag is a 0.2 phase rotating Z between 15 and -15, with a repeat count of 3 and
            // a 0.25 loop setting.
            this.GetTween().SetTrans("fridge_henTail").SetProp(0.2f).SetRepeat(3).SetLoop(0.25f).SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 15f, -15f));
            // The invoke is only set up here. OnStatus starts it on hen and pauses it on idle, and
            // OnDelay turns each firing into one wag.
            this.GetInvoke().SetRandom(1f, 3f).SetRepeat(-1).OnDelayEvent += this.OnDelay;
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
                this.GetInvoke().SetPause();
                this.GetTween().SetPause();
            }
            else if (enumValue == DESfridgeStatus.hen)
            {
                this.GetInvoke().SetStart();
            }
        }
        private void OnDelay(DESevent<DESinvoke> eventObject)
        {
            this.GetTween().SetStart();
        }
        #endregion
        #endregion
    }
}
