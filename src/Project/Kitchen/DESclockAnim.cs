/*
 * Animates the clock face: two hands that show real or shifted time, a background sprite for each
 * status, and a rotation of the whole face. In idle, a repeating one-second timer keeps the hands
 * on the current time. In the other statuses that timer is paused, and the master's beat events
 * move the hands by adding minutes to an offset from now. SetTime either snaps the hands into
 * place or sets the calcSmall and calcBig targets and runs the idle tween to ease the hands there.
 * Hiding puts the hands on the current time, pauses the tweens and the timer, and restores the
 * face rotation saved in Init.
 */
using System;
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Project.Kitchen;

namespace landaRia.Project.Kitchen
{
    //----------
    public class DESclockAnim : DESfigureAnim
    {
        //--------------------------------------------------
        // SCRIPT
        //--------------------------------------------------

        //########################################
        //#region VARIABLE
        //########################################

        //----------

        private enum DESclockSprites
        {
            clock_idle,
            clock_backA,
            clock_backB,
            clock_backC,
            clock_backD
        }

        //----------

        Transform handSmall;
        Transform handBig;

        //----------

        DEStweenCalcFloat calcSmall;
        DEStweenCalcFloat calcBig;

        //----------

        int addMinutes;
        /// <summary>
        /// addMinutes is the offset from now that the hands show, and dialMinutes drives the face's
        /// rotation in step04. Both are zeroed on idle.
        /// </summary>
        int dialMinutes;
        /// <summary>
        /// Counts master beats in the cycle 1, 2, 3, 4, 1. Steps step01 and step04 act only on
        /// counts 1 and 3.
        /// </summary>
        int beatCounter;

        //##### INNER #####

        //#endregion

        //########################################
        //#region INIT
        //########################################

        //----------

        override protected void Init()
        {
            // listeners

            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnShowEvent += OnShow;
            GetFigure().OnHideEvent += OnHide;

            // get sprite

            GetSprite()
            .SetEnum<DESclockSprites>();

            // audio listener

            GetRoom().GetMaster().OnBeatEvent += OnBeat;

            // get transform values

            handBig = GetTrans("clock_hand_big");
            handSmall = GetTrans("clock_hand_small");

            // tween

            calcBig = DEStweenListen.Target(DEStweenValue.rotZ,0);
            // Shared targets. SetTime rewrites their values before it runs the idle tween state,
            // so that state eases toward the last requested time.
            calcSmall = DEStweenListen.Target(DEStweenValue.rotZ,0);

            // The idle state eases the hands to the calc targets. The blend state turns the small
            // hand to 180 and the big hand to 0. The step03 state loops each hand between two
            // angles.
            GetTween()
            .SetState(DESclockStatus.idle)
                .SetTime().SetProp(0.3f).SetTrans("clock_hand_small").SetListen(calcSmall)
                .SetTime().SetProp(0.3f).SetTrans("clock_hand_big").SetListen(calcBig)
            .SetState(DEStweenNames.blend)
                .SetTime().SetProp(0.1f).SetTrans("clock_hand_small").SetListen(DEStweenListen.Target(DEStweenValue.rotZ,180))
                .SetTime().SetProp(0.2f).SetTrans("clock_hand_big").SetListen(DEStweenListen.Target(DEStweenValue.rotZ,0f))
            .SetState(DESclockStatus.step03)
                .SetTime().SetProp(0.5f).SetTrans("clock_hand_small").SetLoop(0.75f).SetListen(DEStweenListen.Target(DEStweenValue.rotZ,250,110))
                .SetTime().SetProp(0.5f).SetTrans("clock_hand_big").SetLoop(0.75f).SetListen(DEStweenListen.Target(DEStweenValue.rotZ,70,290));

            // A separate tween that rotates back to 0. It is started on idle and undoes the turn
            // that step04 gives the face.
            GetTween(DEStweenNames.restore)
            .SetProp(0.3f)
            .SetListen(DEStweenListen.Target(DEStweenValue.rotZ,0));

            // invoke

            GetInvoke().SetDelay(1f).SetRepeat().OnDelayEvent += OnDelay;

            // cache

            DEScache.Rotation(landaRia.Utilities.Core.DEScacheType.save, transform);
        }

        //----------

        private void OnStatus(DESevent eventObject)
        {
            DESclockStatus currentEnum = GetStatus().GetValue<DESclockStatus>();

            if (currentEnum == DESclockStatus.idle)
            {
                // show sprite

                GetSprite().SetDisplay(DESclockSprites.clock_idle);

                // start invoke

                GetInvoke().SetStart();
                
                // value

                addMinutes = 0;
                dialMinutes = 0;

                // Zeroing the offsets first means the hands ease back to real time from wherever
                // the beats left them.
                SetTime(DateTime.Now, true);

                // tween

                GetTween(DEStweenNames.restore).SetStart();
            }
            else
            {
                // stop invoke

                GetInvoke().SetPause();

                // Every status other than idle pauses the one-second timer, so only beats move the
                // hands.
                if (currentEnum == DESclockStatus.show)
                {
                    // background

                    GetSprite().SetDisplay(DESclockSprites.clock_backA);

                    // time

                    addMinutes += 2;

                    // Each entry into show adds 2 minutes to the offset and snaps the hands there,
                    // because addMinutes is only zeroed on idle.
                    SetTime(DateTime.Now.AddMinutes(addMinutes), false);
                }
                else if (currentEnum == DESclockStatus.step02)
                {
                    // background

                    GetSprite().SetDisplay(DESclockSprites.clock_backB);
                }
                else if (currentEnum == DESclockStatus.step03)
                {
                    // background

                    GetSprite().SetDisplay(DESclockSprites.clock_backC);

                    // tween

                    GetTween().SetSelect(DEStweenNames.blend).SetStart();
                }
                else if (currentEnum == DESclockStatus.step04)
                {
                    // background

                    GetSprite().SetDisplay(DESclockSprites.clock_backD);

                    // time

                    SetTime(DateTime.Now, true);
                }
            }
        }

        //----------

        void OnShow(DESevent eventObject)
        {
            GetInvoke().SetStart();
        }

        //----------

        void OnHide(DESevent eventObject)
        {
            SetTime(DateTime.Now, false);

            GetTween().SetPause();

            GetTween(DEStweenNames.restore).SetPause();

            GetInvoke().SetPause();

            DEScache.Rotation(landaRia.Utilities.Core.DEScacheType.restore, transform);
        }

        //----------

        void OnBeat(DESreferer<DESmaster, string> eventObject)
        {
            // Only the referer named beat counts; other master events are ignored.
            if (eventObject.referer == "beat")
            {
                // Starting from zero, the counts run 1, 2, 3, 4 and then 1 again.
                if (beatCounter < 4)
                {
                    beatCounter++;
                }
                else {
                    beatCounter = 1;
                }

                DESclockStatus currentStatus = GetStatus().GetValue<DESclockStatus>();

                if (currentStatus == DESclockStatus.step01)
                {
                    // Half time: 2 minutes are added on counts 1 and 3, which makes 4 minutes per
                    // four-beat cycle, while step02 adds 2 on every beat.
                    if (beatCounter == 1 || beatCounter == 3)
                    {
                        addMinutes += 2;

                        SetTime(DateTime.Now.AddMinutes(addMinutes), false);
                    }
                }
                else if (currentStatus == DESclockStatus.step02)
                {
                    addMinutes += 2;

                    SetTime(DateTime.Now.AddMinutes(addMinutes), false);
                }
                else if (currentStatus == DESclockStatus.step03)
                {
                    GetTween().SetSelect(DESclockStatus.step03).SetStart();
                }
                else if (currentStatus == DESclockStatus.step04)
                {
                    if (beatCounter == 1 || beatCounter == 3)
                    {
                        // For example, the first counted beat sets dialMinutes to -2, so the face
                        // turns to 360 + 20 = 380 degrees, and the next turns it to 400. Each
                        // time, addMinutes grows by 5 and the hands ease to the new time.
                        dialMinutes -= 2;
                        addMinutes += 5;

                        SetTime(DateTime.Now.AddMinutes(addMinutes), true);

                        DEStransform.RotationZ(transform, 360f - dialMinutes*10f);
                    }
                }
            }
        }

        //----------

        void OnDelay(DESevent eventObject)
        {
            // Snaps the hands to the current time every second while the repeating timer runs.
            SetTime(DateTime.Now, false);
        }

        //----------

        void SetTime(DateTime dateObject,bool animateMove)
        {
            // An animated move only sets the targets; the idle tween state reads them through
            // calcBig and calcSmall.
            if (animateMove)
            {
                calcBig.SetTarget().SetValue(GetMinute(dateObject));
                calcSmall.SetTarget().SetValue(GetHour(dateObject));

                GetTween().SetSelect(DESclockStatus.idle).SetStart();
            }
            else {
                DEStransform.RotationZ(handSmall, GetHour(dateObject));
                DEStransform.RotationZ(handBig, GetMinute(dateObject));
            }
        }

        //----------

        float GetHour(DateTime dateObject)
        {
            // Hour hand angle: 30 degrees per hour plus half a degree per minute, subtracted from
            // 360 because Unity's positive Z rotation is counterclockwise. At 15:30, 3 * 30 + 30 *
            // 0.5 = 105, which gives 255.
            return 360f - ((dateObject.Hour % 12) * 30f + dateObject.Minute * 0.5f);
        }

        //----------

        float GetMinute(DateTime dateObject)
        {
            // 6 degrees per minute, mirrored the same way. For example, 15 minutes gives 360 - 90
            // = 270.
            return 360f - (dateObject.Minute * 6f);
        }

        //#endregion

        //----------
    }
}
