/*
 * Defines a mouse figure whose touch advances its status, plus an animation component that plays
 * the show and hide clips and their sounds. When each clip exits, the component writes the
 * follow-up status back. Touches count only in idle or play. The animation component ends show by
 * setting play and ends hide by setting idle.
 */
using UnityEngine;

using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;


namespace landaRia.Project.Bath
{
    /// <summary>
    /// 鼠子实体.
    /// </summary>
    public class DESmouse : DESfigure
    {
        // 实现iDESfigure.Init(), 通用于所有实体的初始化行为.
        protected override void Init()
        {
            // 绑定接触事件.
            OnTouchEvent += OnTouch;
            // 设置基本状态数据.
            GetStatus().SetEnum<DESmouseStatus>();
        }

        // 当实体接触碰撞事件.
        private void OnTouch(DESevent eventObject)
        {
            DESmouseStatus status = GetStatus().GetValue<DESmouseStatus>();
            // 当处于出/隐藏阶段, 不能被触碰.
            if (status == DESmouseStatus.idle || status == DESmouseStatus.play)
            {
                // SetNext steps to the next DESmouseStatus value; DESmouseAnim handles what
                // happens for show or hide.
                GetStatus().SetNext();
            }
        }
    }


    /* +-----------------------------------------+
     | 实体组件.
     +-----------------------------------------+ */

    /// <summary>
    /// 鼠子基本动画执行.
    /// </summary>
    public class DESmouseAnim : DESfigureAnim
    {
        protected override void Init()
        {
            // 绑定实体状态事件.
            GetFigure().GetStatus().OnStatusEvent += OnStatus;
            // 绑定实体隐藏事件.
            GetFigure().OnHideEvent += OnHide;
            // 设置动画状态和事件.
            GetMecanim()
                .SetState(DESstateID.show)
                    .SetEvent(0, false)
                .SetState(DESstateID.hide)
                    .SetEvent(0.8f, false)
                .OnTimeEvent += OnTime;
            // 绑定动画退出事件.
            GetMecanim().OnExitEvent += OnExit;
        }

        /// <summary>
        /// Only show and hide start clips here; play and idle are reached from OnExit.
        /// </summary>
        private void OnStatus(DESevent eventObject)
        {
            DESmouseStatus status = GetStatus().GetValue<DESmouseStatus>();

            switch (status)
            {
                case DESmouseStatus.show:
                    GetMecanim().SetState(DESstateID.show).SetPlay();
                    break;
                case DESmouseStatus.hide:
                    // The hide clip blends in over 0.2 instead of cutting from the current pose.
                    GetMecanim().SetState(DESstateID.hide).SetFade(0.2f).SetPlay();
                    break;
            }
        }

        private void OnTime(DESevent<DESmecanim> eventObject)
        {
            // Fires at the event times set in Init, 0 into show and 0.8 into hide. Speed is reset
            // to 1 on show because the hide branch leaves the animator at 2.
            if(eventObject.target.IsState(DESstateID.show))
            {
                GetMecanim().GetAnimator().speed = 1;
                GetFigure().GetAudio().SetTrack("popp").SetPlay();
            }
            else if(eventObject.target.IsState(DESstateID.hide))
            {
                GetMecanim().GetAnimator().speed = 2;
                GetFigure().GetAudio().SetTrack("whip").SetPlay();
            }
        }

        private void OnExit(DESevent<DESmecanim> eventObject)
        {
            // Exiting show sets play, which makes the mouse touchable again; exiting hide returns
            // it to idle.
            if (eventObject.target.IsState(DESstateID.show))
            {
                GetFigure().GetStatus().SetValue(DESmouseStatus.play);
            }
            else if(eventObject.target.IsState(DESstateID.hide))
            {
                GetFigure().GetStatus().SetValue(DESmouseStatus.idle);
            }
        }

        private void OnHide(DESevent eventObject)
        {
            // Clears the animator state when the figure is hidden, so no clip keeps running.
            GetMecanim().SetNone();
        }
    }
}
