/*
 * Drives a singer figure that moves to its next status on every touch, showing the matching sprite
 * and playing an audio track keyed by the status. Idle hides the sprite, stops audio and disables
 * the bell's collider, which the bell status enables. The body component switches animator states
 * on idle and bell, and resets or clears its animator when the figure is shown or hidden.
 */
using UnityEngine;

using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;


namespace landaRia.Project.Bath
{
    public class DESsinger : DESfigure
    {
        private enum DESsingerSprites
        {
            singer_foam, singer_mask, singer_bell
        }

        /// <summary>
        /// 3D collider under singer_bell; it is enabled when bell is entered and disabled only on
        /// idle.
        /// </summary>
        private Collider singerBell;

        // 实现iDESfigure.Init(), 通用于所有实体的初始化行为.
        protected override void Init()
        {
            // 绑定接触事件.
            OnTouchEvent += OnTouch;
            // 设置基本状态数据.
            GetStatus().SetEnum<DESsingerStatus>().OnStatusEvent += OnStatus;

            // Starts hidden; the first non-idle status displays a sprite.
            GetSprite().SetEnum<DESsingerSprites>().SetHide();

            singerBell = GetTrans("singer_bell").GetComponentInChildren<Collider>();
        }

        // 当实体状态改变事件.
        private void OnStatus(DESevent eventObject)
        {
            DESsingerStatus status = GetStatus().GetValue<DESsingerStatus>();

            if(status == DESsingerStatus.idle)
            {
                GetSprite().SetHide();
                GetAudio().SetStop();
                singerBell.enabled = false;
            }
            else
            {
                if (status == DESsingerStatus.foam)
                {
                    GetSprite().SetDisplay(DESsingerSprites.singer_foam);
                }
                else if(status == DESsingerStatus.mask)
                {
                    GetSprite().SetDisplay(DESsingerSprites.singer_mask);
                }
                else if(status == DESsingerStatus.bell)
                {
                    GetSprite().SetDisplay(DESsingerSprites.singer_bell);
                    singerBell.enabled = true;
                }
                // The status value itself selects the audio track for every non-idle status.
                GetAudio().SetTrack(status).SetPlay();
            }
        }

        // 当实体接触碰撞事件.
        private void OnTouch(DESevent eventObject)
        {
            // Every touch advances the status; no status blocks it.
            GetStatus().SetNext();
        }
    }


    /* +-----------------------------------------+
     | 实体组件.
     +-----------------------------------------+ */
    public class DESsingerBody : DESfigureAnim
    {
        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;

            GetFigure().OnShowEvent += OnShow;

            GetFigure().OnHideEvent += OnHide;
        }

        private void OnStatus(DESevent eventObject)
        {
            DESsingerStatus status = GetStatus().GetValue<DESsingerStatus>();

            switch (status)
            {
                case DESsingerStatus.idle:
                    // Idle blends in over 0.2, and bell cuts in over 0.03; foam and mask keep
                    // whatever state is already playing.
                    GetMecanim().SetState(DESstateID.idle).SetFade(0.2f).SetPlay();
                    break;
                case DESsingerStatus.bell:
                    GetMecanim().SetState(DESstateID.play).SetFade(0.03f).SetPlay();
                    break;
            }
        }

        private void OnShow(DESevent eventObject)
        {
            // Showing the figure starts from the idle state without a blend.
            GetMecanim().SetState(DESstateID.idle).SetPlay();
        }

        private void OnHide(DESevent eventObject)
        {
            GetMecanim().SetNone();
        }
    }
}
