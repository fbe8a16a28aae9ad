/*
 * Bends the spider's six legs while the bowl plays and puts them back on idle. Init builds a
 * single tween that turns all six legs together and saves each leg's rotation. OnStatus starts
 * that tween on play. On idle it pauses the tween and restores the saved rotations.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
    public class DESbowlLegs : DESfigureAnim
    {
        public DESbowlLegs()
        {

        }

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;

            // All six legs share one prop of (0.75, 0.4) with a CircIn ease. Each listener has its
            // own rotZ target: the left legs are positive (44 to 75) and the right legs are
            // negative (-20 to -60).
            GetTween().SetProp(0.75f, 0.4f).SetEase(new DESeasingMethod(DESeasing.CircIn))
                .SetTrans("spider_legL1").SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 44f, true))
                .SetTrans("spider_legL2").SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 57f, true))
                .SetTrans("spider_legL3").SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 75f, true))
                .SetTrans("spider_legR1").SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -20f, true))
                .SetTrans("spider_legR2").SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -40f, true))
                .SetTrans("spider_legR3").SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -60f, true));

            // The rotations are saved once, before any play, so restore returns the rest pose.
            // Every leg added to the tween needs both a save here and a restore in the idle case,
            // or it stays bent after idle.
            DEScache.Rotation(DEScacheType.save, GetTrans("spider_legL1"));
            DEScache.Rotation(DEScacheType.save, GetTrans("spider_legL2"));
            DEScache.Rotation(DEScacheType.save, GetTrans("spider_legL3"));
            DEScache.Rotation(DEScacheType.save, GetTrans("spider_legR1"));
            DEScache.Rotation(DEScacheType.save, GetTrans("spider_legR2"));
            DEScache.Rotation(DEScacheType.save, GetTrans("spider_legR3"));
        }

        private void OnStatus(DESevent eventObject)
        {
            var status = GetStatus().GetValue<DESbowlStatus>();
            switch (status)
            {
                // Idle stops the tween first, so a running one cannot turn the legs again.
                case DESbowlStatus.idle:
                    GetTween().SetPause();
                    DEScache.Rotation(DEScacheType.restore, GetTrans("spider_legL1"));
                    DEScache.Rotation(DEScacheType.restore, GetTrans("spider_legL2"));
                    DEScache.Rotation(DEScacheType.restore, GetTrans("spider_legL3"));
                    DEScache.Rotation(DEScacheType.restore, GetTrans("spider_legR1"));
                    DEScache.Rotation(DEScacheType.restore, GetTrans("spider_legR2"));
                    DEScache.Rotation(DEScacheType.restore, GetTrans("spider_legR3"));
                    break;
                case DESbowlStatus.play:
                    GetTween().SetStart();
                    break;
            }
        }
    }
}
