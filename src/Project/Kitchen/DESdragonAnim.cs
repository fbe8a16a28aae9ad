/*
 * Plays the dragon's Mecanim states from its status. Idle picks a random idle state with a fade,
 * fire plays the fire state, and the end of the fire state sets the status back to idle. Showing
 * the figure also starts an idle state, and hiding it stops the Mecanim.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Project.Kitchen;

namespace landaRia.Project.Kitchen
{
    //----------
    public class DESdragonAnim : DESfigureAnim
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

            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnShowEvent += OnShow;
            GetFigure().OnHideEvent += OnHide;

            // mecanim

            GetMecanim().SetState(DESdragonStatus.fire)
            .SetEvent(0.4f, DESmanagerNames.start)
            .SetEvent(0.65f, DESmanagerNames.trigger)
            .SetEvent(1.7f, DESmanagerNames.reset)
            .SetEvent(2.05f, DESmanagerNames.repeat)
            .SetEvent(3.4f, DESmanagerNames.pause)
            .OnExitEvent += OnExit;
        }

        //----------

        void OnStatus(DESevent eventObject)
        {
            DESdragonStatus currentEnum = GetStatus().GetValue<DESdragonStatus>();

            if (currentEnum == DESdragonStatus.idle)
            {
                // This is the same call as in OnShow, so both a return from fire and a fresh show
                // start a random idle state.
                GetMecanim().SetState(DESstateID.idle).SetFade(1).SetRandom().SetPlay();

            }
            else if (currentEnum == DESdragonStatus.fire)
            {
                // currentEnum is fire here, the state that the timed events and OnExit were
                // registered on.
                GetMecanim().SetState(currentEnum).SetPlay();
            }
        }

        //----------

        void OnShow(DESevent eventObject)
        {
            GetMecanim().SetState(DESstateID.idle).SetFade(1).SetRandom().SetPlay();
        }

        //----------

        void OnHide(DESevent eventObject)
        {
            GetMecanim().SetNone();
        }

        //----------

        void OnExit(DESevent<DESmecanim> eventObject)
        {
            // Only the exit of the fire state resets the status, so leaving an idle state changes
            // nothing.
            if (eventObject.target.IsState(DESdragonStatus.fire))
            {
                GetStatus().SetValue(DESdragonStatus.idle);
            }
        }

        //#endregion

        //----------
    }
}
