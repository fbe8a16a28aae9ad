/*
 * Drives the chef's Mecanim animator from the status. Each status change plays the state matching
 * that status. Showing plays idle with a random start and a 1s fade, and hiding clears the state.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;


namespace landaRia.Project.Kitchen
{
    public class DESchefAnim : DESfigureAnim
    {
        public DESchefAnim()
        {

        }

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnShowEvent += OnShow;
            GetFigure().OnHideEvent += OnHide;
        }

        private void OnStatus(DESevent eventObject)
        {
            var status = GetStatus().GetValue<DESchefStatus>();
            GetMecanim().SetState(status).SetPlay();
        }

        private void OnShow(DESevent eventObject)
        {
            GetMecanim().SetState(DESchefStatus.idle).SetRandom().SetFade(1f).SetPlay();
        }

        private void OnHide(DESevent eventObject)
        {
            GetMecanim().SetNone();
        }
    }
}
