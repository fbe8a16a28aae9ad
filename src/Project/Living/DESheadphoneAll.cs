/*
 * Plays the headphone show and hide animation states on status changes. When one of them exits, it
 * writes the next status back to the owning figure. The end of the show state sets mute and the
 * end of hide sets idle. Together with DESheadphone's touch handler for idle and mute, this closes
 * the loop idle, show, mute, hide and back to idle.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
    public class DESheadphoneAll : DESfigureAnim
	{
        private enum DESheadphoneAllSprites
        {
            headphone_headset_floor,
            headphone_worm
        }

        protected override void Init()
		{
            GetStatus().OnStatusEvent += OnStatus;
            GetMecanim().OnExitEvent += OnExit;
        }

        private void OnStatus(DESevent eventObject)
        {
            switch (GetStatus().GetValue<DESheadphoneStatus>())
            {
                case DESheadphoneStatus.idle:
                    // Mute has no case here, so the animation is left as it was when the show
                    // state exited.
                    GetMecanim().SetNone();
                    break;

                case DESheadphoneStatus.show:
                    GetMecanim().SetState(DESstateID.show).SetFade(0.1f).SetPlay();
                    break;

                case DESheadphoneStatus.hide:
                    GetMecanim().SetState(DESstateID.hide).SetFade(0.1f).SetPlay();
                    break;
            }
        }

        private void OnExit(DESevent<DESmecanim> eventObject)
        {
            // Written through GetFigure() so that the owning figure's status, which DESheadphone
            // reacts to, changes when the animation ends.
            if (eventObject.target.IsState(DESstateID.show)) GetFigure().GetStatus().SetValue(DESheadphoneStatus.mute);
            else if (eventObject.target.IsState(DESstateID.hide)) GetFigure().GetStatus().SetValue(DESheadphoneStatus.idle);
        }
    }
}
