/*
 * Runs the stack of crockery pieces in the drawer; each piece is a DEScrockeryObject with a
 * Rigidbody2D. On each shake, pieces get a random kick upward and to one side. The current top
 * piece is instead held back for a random 1 to 3 extra shakes and then told to fall. When a fallen
 * piece reaches the bottom it calls SetNext, which shows the next numbered piece and kicks the
 * stack again. countTop and countNext walk the piece numbers in a cycle, and fallStatus holds the
 * falling piece's name until restore clears it.
 */
using System;
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Base;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Manager;
using landaRia.Project.Kitchen;

namespace landaRia.Project.Kitchen
{
    //----------
    public class DEScrockeryAnim : DESfigureAnim
    {
        //--------------------------------------------------
        // SCRIPT
        //--------------------------------------------------

        //########################################
        //#region VARIABLE
        //########################################

        //----------

        private enum DEScrockerySprites
        {
            drawer_open
        }

        //----------

        Rigidbody2D[] rigidList;

        //----------

        int fallRandom;
        /// <summary>
        /// Name of the piece that is currently falling, or null. While it is set, no new piece is
        /// chosen to fall and that piece gets no kick.
        /// </summary>
        string fallStatus;
        /// <summary>
        /// countTop is the number of the next piece to fall and countNext the number of the next
        /// piece to show. Both wrap back to 1 after rigidList.Length.
        /// </summary>
        int countTop = 1;
        int countNext = 7;

        //##### INNER #####

        //#endregion

        //########################################
        //#region INIT
        //########################################

        override protected void Init()
        {
            //----------

            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnHideEvent += OnHide;

            //----------

            GetSprite().SetEnum<DEScrockerySprites>().SetHide();

            // Collected once. The counters wrap at this array's length and look pieces up by the
            // number in their names.
            rigidList = transform.GetComponentsInChildren<Rigidbody2D>();

            //----------

            GetInvoke().SetDelay(0.55f).OnDelayEvent += OnDelay;
            GetInvoke(DESmanagerNames.close).SetDelay(0.2f).OnDelayEvent += OnClose;
        }

        //----------

        public void SetNext(DEScrockeryObject lastObject)
        {
            GetAudio().SetRandom().SetPlay();

            GetInvoke(DESmanagerNames.close).SetStart();

            DEScrockeryObject nextObject = GetTrans("+ crockery_object "+countNext).GetComponent<DEScrockeryObject>();

            nextObject.SetShow();

            foreach (Rigidbody2D rigidItem in rigidList)
            {
                rigidItem.AddForce(Vector3.up * nextObject.moveForce, ForceMode2D.Impulse);
            }

            countNext++;

            // For example, with eight pieces countNext steps from 8 to 9 and wraps to 1.
            if (countNext > rigidList.Length)
            {
                countNext = 1;
            }
        }

        //----------

        void OnStatus(DESevent eventObject)
        {
            DEScrockeryStatus currentEnum = GetStatus().GetValue<DEScrockeryStatus>();

            if (currentEnum == DEScrockeryStatus.shake)
            {
                bool fallFound = false;

                foreach (Rigidbody2D rigidItem in rigidList)
                {
                    if (fallStatus == null && rigidItem.name == "+ crockery_object "+countTop)
                    {
                        // The first shake after a reset finds fallRandom at 0 and drops the top
                        // piece at once. After that, 1 to 3 shakes pass before the next drop,
                        // because Random.Range with int bounds excludes 4.
                        if (fallRandom > 0)
                        {
                            fallRandom--;
                        }
                        else
                        {
                            DEScrockeryObject fallObject = rigidItem.GetComponent<DEScrockeryObject>();

                            fallObject.SetFall();

                            GetInvoke().SetStart();

                            countTop++;

                            if (countTop > rigidList.Length)
                            {
                                countTop = 1;
                            }

                            fallRandom = UnityEngine.Random.Range(1, 4);

                            fallStatus = rigidItem.name;

                            fallFound = true;
                        }
                    }
                    else if (fallStatus == null || fallStatus != rigidItem.name)
                    {
                        // The kick is 1 to 2 upward plus 0.25 to 0.5 left or right. The falling
                        // piece and a top piece that is still counting down get no kick.
                        rigidItem.AddForce((Vector3.up * UnityEngine.Random.Range(1f, 2f) + (UnityEngine.Random.value>0.5f?Vector3.left:Vector3.right) * UnityEngine.Random.Range(0.25f, 0.5f)), ForceMode2D.Impulse);
                    }
                }

                // Track 0 marks a drop. Otherwise fallRandom + 1 is used, so a remaining count of
                // 2 plays track 3.
                this.GetParent<DEScrockery>().GetAudio().SetTrack(fallFound?0:fallRandom+1).SetPlay();
            }
            else if (currentEnum == DEScrockeryStatus.restore)
            {
                // Clearing fallStatus lets the next shake pick a new piece to fall; the status
                // then returns to idle.
                fallStatus = null;

                GetStatus().SetValue(DEScrockeryStatus.idle);
            }
        }

        //----------

        void OnHide(DESevent eventObject)
        {
            // stop invoke

            GetInvoke().SetPause();

            GetInvoke(DESmanagerNames.close).SetPause();

            // hide sprite

            GetSprite().SetHide();

            // reset

            countTop = 1;
            countNext = 7;
            fallRandom = 0;
            fallStatus = null;
        }

        /// <summary>
        /// The open drawer sprite shows 0.55 seconds after a drop, and OnClose hides it 0.2 seconds
        /// after SetNext.
        /// </summary>
        void OnDelay(DESevent eventObject)
        {
            GetSprite().SetShow();
        }

        void OnClose(DESevent eventObject)
        {
            GetSprite().SetHide();
        }

        //#endregion

        //----------
    }
}
