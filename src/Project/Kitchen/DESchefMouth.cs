/*
 * Switches the chef's mouth sprites and squashes the nose. An invoke queue with two states feeds
 * OnDelay. Idle alternates smile and regular at random intervals, while play runs open, smile and
 * regular once. OnDelay fades sprites in idle, sets alpha directly in play, and starts the nose
 * tween each time idle reaches the smile. Hide pauses both, shows the regular mouth and restores
 * the saved nose scale.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Events;

namespace landaRia.Project.Kitchen
{
    public class DESchefMouth : DESfigureAnim
    {
        private enum DESchefMouthSprites { chef_mouthRegular, chef_mouthSmile, chef_mouthOpen }

        public DESchefMouth()
        {

        }

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnShowEvent += OnShow;
            GetFigure().OnHideEvent += OnHide;

            GetSprite().SetEnum<DESchefMouthSprites>().SetDisplay(DESchefMouthSprites.chef_mouthRegular);
            // The nose squash scales X toward 0.7 with two repeats. It is started only from
            // OnDelay, never from status or show.
            GetTween().SetProp(0.2f).SetRepeat(2).SetLoop(0f).SetTrans("chef_nose").SetListen(DEStweenListen.Target(DEStweenValue.scaleX, 0.7f, true));

            // Idle uses queue -1: smile after 5 to 10s, then regular after 4 to 6s. Play uses
            // queue 1 with delays of 0.3, 1.2 and 2s for open, smile and regular.
            GetInvoke()
                .SetState(DESchefStatus.idle)
                .SetQueue(-1)
                .SetRandom(5f, 10f, DESchefMouthSprites.chef_mouthSmile)
                .SetRandom(4f, 6f, DESchefMouthSprites.chef_mouthRegular)
                .SetState(DESchefStatus.play)
                .SetQueue(1)
                .SetDelay(0.3f, DESchefMouthSprites.chef_mouthOpen)
                .SetDelay(1.2f, DESchefMouthSprites.chef_mouthSmile)
                .SetDelay(2f, DESchefMouthSprites.chef_mouthRegular)
                .OnDelayEvent += OnDelay;

            // The scale is saved before any squash, so OnHide can undo a squash that the pause cut
            // short.
            DEScache.Scale(DEScacheType.save, GetTrans("chef_nose"));
        }

        private void OnStatus(DESevent eventObject)
        {
            var status = GetStatus().GetValue<DESchefStatus>();

            switch (status)
            {
                case DESchefStatus.idle:
                    GetInvoke().SetSelect(DESchefStatus.idle).SetStart();
                    break;
                case DESchefStatus.play:
                    GetInvoke().SetSelect(DESchefStatus.play).SetStart();
                    break;
            }
        }

        private void OnShow(DESevent eventObject)
        {
            GetInvoke().SetTrigger(DESchefMouthSprites.chef_mouthRegular).SetStart();
        }

        private void OnHide(DESevent eventObject)
        {
            GetTween().SetPause();
            GetInvoke().SetPause();

            GetSprite().SetAlpha(1f, DESchefMouthSprites.chef_mouthRegular);
            DEScache.Scale(DEScacheType.restore, GetTrans("chef_nose"));
        }

        private void OnDelay(DESevent<DESinvoke> eventObject)
        {
            // The branch is chosen by the state of the invoke step that raised the event, not by
            // the current status.
            if (eventObject.target.IsState(DESchefStatus.idle))
            {
                if (eventObject.target.IsValue(DESchefMouthSprites.chef_mouthSmile))
                    GetTween().SetStart();

                GetSprite().SetFadeIn(2f, eventObject.target.GetValue());
            }
            else if (eventObject.target.IsState(DESchefStatus.play))
            {
                if (eventObject.target.IsValue(DESchefMouthSprites.chef_mouthSmile))
                {
                    GetSprite().SetAlpha(1f, DESchefMouthSprites.chef_mouthSmile);
                }
                else if (eventObject.target.IsValue(DESchefMouthSprites.chef_mouthOpen))
                {
                    // Opening sets both regular and open to full alpha. At the next step, only
                    // smile is set.
                    GetSprite().SetAlpha(1f, DESchefMouthSprites.chef_mouthRegular, DESchefMouthSprites.chef_mouthOpen);
                }
                else if (eventObject.target.IsValue(DESchefMouthSprites.chef_mouthRegular))
                {
                    // Only this last play step fades, over 2s, back to the regular mouth.
                    GetSprite().SetFadeIn(2f, DESchefMouthSprites.chef_mouthRegular);
                }
            }
        }
    }
}
