/*
 * Animates the chef's ears with two tween states chosen by status. Idle wiggles the ears after a 5
 * to 10s delay, and play moves them out and back. Show restarts the idle state. Hide pauses the
 * tween and restores the positions saved in Init.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
    public class DESchefEars : DESfigureAnim
    {
        public DESchefEars()
        {

        }

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnShowEvent += OnShow;
            GetFigure().OnHideEvent += OnHide;

            // In idle the ears mirror each other: earL swings from -15 to 15 while earR swings
            // from 15 to -15.
            GetTween().SetState(DESchefStatus.idle).SetRepeat(-1).SetTime().SetDelay(5f, 10f)
                .SetProp(0.2f).SetRepeat(2).SetLoop(0.25f).SetTrans("chef_earL").SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -15f, 15f))
                .SetTrans("chef_earR").SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 15f, -15f))
                .SetState(DESchefStatus.play)
                .SetProp(0.5f, 0.8f)
                .SetTrans("chef_earL").SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.44f, 0.32f, -17f), true))
                .SetTrans("chef_earR").SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.3f, 0.35f, 10f), true))
                .SetProp(0.3f, 0.2f)
                .SetTrans("chef_earL").SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.46f, 0.3f, 0f), true))
                .SetTrans("chef_earR").SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.32f, 0.35f, 0f), true));

            // The positions are saved before any tween runs, so OnHide puts the ears back at rest.
            DEScache.Move(DEScacheType.save, GetTrans("chef_earL"));
            DEScache.Move(DEScacheType.save, GetTrans("chef_earR"));
        }

        private void OnStatus(DESevent eventObject)
        {
            var status = GetStatus().GetValue<DESchefStatus>();
            // The status value is also the tween state key, so it must match one of the states set
            // in Init.
            GetTween().SetSelect(status).SetStart();
        }

        private void OnShow(DESevent eventObject)
        {
            GetTween().SetSelect(DESchefStatus.idle).SetStart();
        }

        private void OnHide(DESevent eventObject)
        {
            GetTween().SetPause();
            DEScache.Move(DEScacheType.restore, GetTrans("chef_earL"));
            DEScache.Move(DEScacheType.restore, GetTrans("chef_earR"));
        }
    }
}
