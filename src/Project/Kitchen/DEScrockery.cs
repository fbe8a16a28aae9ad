/*
 * Controls when the crockery can be touched. Once the figure is shown, a touch sets the status to
 * shake and blocks further touches until a 0.3 second delay ends.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Base;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Project.Kitchen;

namespace landaRia.Project.Kitchen
{
    //----------
    public class DEScrockery : DESfigure
    {
        //--------------------------------------------------
        // SCRIPT
        //--------------------------------------------------

        //########################################
        //#region VARIABLE
        //########################################

        //----------

        bool disableTouch = true;

        //##### INNER #####

        //#endregion

        //########################################
        //#region INIT
        //########################################

        //----------

        override protected void Init()
        {
            // listeners

            OnTouchEvent += OnTouch;

            // bind status

            GetStatus().SetEnum<DEScrockeryStatus>();
            OnShowEvent += OnShow;
            OnHideEvent += OnHide;

            // get invoke

            GetInvoke().SetDelay(0.3f).OnDelayEvent += OnDelay;
        }

        //----------

        void OnTouch(DESevent eventObject)
        {
            // disableTouch starts as true, so touches before the first show are ignored.
            if (!disableTouch)
            {
                disableTouch = true;

                // Starts the lockout only when no delay is pending; its OnDelay turns touch back
                // on.
                if (!GetInvoke().IsRunning())
                {
                    GetInvoke().SetStart();
                }

                // Set through SetForce. DEScrockeryAnim.OnStatus turns each shake into a jolt of
                // the stacked pieces.
                GetStatus().SetForce().SetValue(DEScrockeryStatus.shake);
            }
        }

        //----------

        void OnShow(DESevent eventObject)
        {
            // Showing turns touch back on even if it was locked when the figure was hidden,
            // because OnHide pauses the timer that would have cleared the lock.
            disableTouch = false;
        }

        //----------

        void OnHide(DESevent eventObject)
        {
            // stop invoke

            GetInvoke().SetPause();
        }

        //----------

        void OnDelay(DESevent eventObject)
        {
            disableTouch = false;
        }

        //#endregion

        //----------
    }
}
