/*
 * Runs the clock's status sequence and its soundtrack. A touch moves the status on, and so does a
 * 0.65 second delay started on show. Each status picks an audio track: show plays track 0 once
 * with sync off, and the steps from step01 on loop with sync on.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Project.Kitchen;

namespace landaRia.Project.Kitchen
{
    //----------
    public class DESclock : DESfigure
    {
        //--------------------------------------------------
        // SCRIPT
        //--------------------------------------------------

        //########################################
        //#region VARIABLE
        //########################################

        //##### INNER #####

        //#endregion

        //########################################
        //#region INIT
        //########################################

        override protected void Init()
        {
            // listeners

            OnTouchEvent += OnTouch;
            // Hiding pauses the delay timer started on show, so a pending delayed advance is
            // stopped.
            OnHideEvent += OnHide;

            // bind status

            GetStatus().SetEnum<DESclockStatus>().OnStatusEvent += OnStatus;

            // get invoke

            GetInvoke().SetDelay(0.65f).OnDelayEvent += OnDelay;
        }

        //----------

        private void OnStatus(DESevent eventObject)
        {
            DESclockStatus currentEnum = GetStatus().GetValue<DESclockStatus>();

            if (currentEnum == DESclockStatus.idle)
            {
                // stop audio

                GetAudio().SetStop();
            }
            else if (currentEnum == DESclockStatus.show)
            {
                // start audio

                GetAudio().SetSync(false);

                // The opening track plays once; step01 turns looping back on.
                GetAudio().GetSource().loop = false;

                GetAudio().SetTrack(0).SetPlay();

                // Starts the 0.65 second timer whose OnDelay moves the status on without a touch.
                GetInvoke().SetStart();
            }
            else if (currentEnum == DESclockStatus.step01)
            {
                // From step01 on, tracks loop and sync is on. Steps step02 to step04 only swap the
                // track and keep these settings.
                GetAudio().SetSync(true);

                GetAudio().GetSource().loop = true;

                GetAudio().SetTrack(1).SetPlay();

            }
            else if (currentEnum == DESclockStatus.step02)
            {
                GetAudio().SetTrack(2).SetPlay();
            }
            else if (currentEnum == DESclockStatus.step03)
            {
                GetAudio().SetTrack(3).SetPlay();
            }
            else if (currentEnum == DESclockStatus.step04)
            {
                GetAudio().SetTrack(4).SetPlay();
            }
        }

        //----------

        void OnHide(DESevent eventObject)
        {
            // stop invoke

            GetInvoke().SetPause();
        }

        /// <summary>
        /// Touches are not filtered by status; each one moves the status on.
        /// </summary>
        void OnTouch(DESevent eventObject)
        {
            // next status

            GetStatus().SetNext();
        }

        void OnDelay(DESevent<DESinvoke> eventObject)
        {
            // next status

            GetStatus().SetNext();
        }

        //#endregion

        //----------
    }
}
