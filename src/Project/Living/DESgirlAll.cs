/*
 * Drives the girl's animation from the girl status. Idle fades to the idle state and hides the
 * beard sprite. Sing fades into the walk state at a normalized time taken from the room's master.
 * Whistle shows the beard sprite only when DEShouse.xmas is set. Showing the figure restarts the
 * idle state with no fade.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Living
{
    public class DESgirlAll : DESfigureAnim
	{
        private enum DESgirlBeardSprites
        {
            girl_beard
        }

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnShowEvent += OnShow;
            // The beard starts hidden; only the whistle status can show it, and idle hides it
            // again.
            GetSprite().SetEnum<DESgirlBeardSprites>().SetHide();
        }

        private void OnStatus(DESevent eventObject)
        {
            switch (GetStatus().GetValue<DESgirlStatus>())
            {
                case DESgirlStatus.idle:
                    GetMecanim().SetState(DESstateID.idle).SetFade(0.25f).SetPlay();
                    GetSprite().SetHide();
                    break;

                case DESgirlStatus.sing:
                    // The walk state is started at the master's normalized position rather than at
                    // its start.
                    float norm = GetRoom().GetMaster().GetNorm();
                    GetMecanim().SetState(DESstateID.walk).SetFade(0.25f).SetNorm(norm).SetPlay();
                    break;

                case DESgirlStatus.whistle:
                    if(DEShouse.xmas) GetSprite().SetShow();
                    break;
            }
        }

        private void OnShow(DESevent eventObject)
        {
            GetMecanim().SetState(DESstateID.idle).SetPlay();
        }
    }
}
