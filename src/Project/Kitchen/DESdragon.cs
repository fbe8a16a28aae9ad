/*
 * Lets a touch move the dragon to its next status, but only while it is idle, so touches during
 * fire are ignored. DESdragonAnim returns the status to idle when fire ends.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Project.Kitchen;

namespace landaRia.Project.Kitchen
{
    //----------
    public class DESdragon : DESfigure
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
            OnTouchEvent += OnTouch;

            GetStatus().SetEnum<DESdragonStatus>();
        }

        //----------

        void OnTouch(DESevent eventObject)
        {
            if (GetStatus().IsValue(DESdragonStatus.idle))
            {
                GetStatus().SetNext();
            }
        }

        //#endregion

        //----------
    }
}
