/*
 * Shows the spider's eyes while the bowl plays and blinks them through a queue of sprite swaps.
 * Idle hides the eyes and pauses the queue.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Events;

namespace landaRia.Project.Kitchen
{
    public class DESbowlEyes : DESfigureAnim
    {
        private enum DESbowlSprites { open, closed }

        public DESbowlEyes()
        {

        }

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;

            GetSprite().SetEnum<DESbowlSprites>().SetHide();
            GetParent<DESbowlAnim>().GetSprite().SetConflict(GetSprite());

            // Each delay step carries a sprite value that OnDelay displays: closed after 0.3s,
            // then open, closed and open 0.1s apart, which gives a double blink.
            GetInvoke()
                .SetQueue(1)
                .SetDelay(0.3f, DESbowlSprites.closed)
                .SetDelay(0.1f, DESbowlSprites.open)
                .SetDelay(0.1f, DESbowlSprites.closed)
                .SetDelay(0.1f, DESbowlSprites.open)
                .OnDelayEvent += OnDelay;
        }

        private void OnStatus(DESevent eventObject)
        {
            var status = GetStatus().GetValue<DESbowlStatus>();
            switch (status)
            {
                case DESbowlStatus.idle:
                    GetSprite().SetHide();
                    GetInvoke().SetPause();
                    break;
                case DESbowlStatus.play:
                    // The sprite is set to open before the queue starts, so the eyes are visible
                    // before the first step at 0.3s.
                    GetSprite().SetDisplay(DESbowlSprites.open);
                    GetInvoke().SetStart();
                    break;
            }
        }

        private void OnDelay(DESevent<DESinvoke> eventObject)
        {
            GetSprite().SetDisplay(eventObject.target.GetValue());
        }
    }
}
