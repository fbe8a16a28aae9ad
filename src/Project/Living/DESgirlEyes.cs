/*
 * Blinks the girl's eyes with a queued invoke, set up with a random wait of 3 to 7 seconds before
 * closed and a delay of 0.25 seconds before open. Each delay event displays the sprite named by
 * the invoke's value. Showing the figure triggers open and starts the queue, and hiding triggers
 * closed and pauses it.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
    public class DESgirlEyes : DESfigureAnim
	{
        private enum DESgirlEyesSprites
        {
            open,
            closed
        }

        protected override void Init()
        {
            GetSprite().SetEnum<DESgirlEyesSprites>();
            GetFigure().OnShowEvent += OnShow;
            GetFigure().OnHideEvent += OnHide;
            GetInvoke().SetQueue().SetRandom(3f, 7f, DESgirlEyesSprites.closed).SetDelay(0.25f, DESgirlEyesSprites.open).OnDelayEvent += OnDelay;
        }

        private void OnShow(DESevent eventObject)
        {
            GetInvoke().SetTrigger(DESgirlEyesSprites.open).SetStart();
        }

        private void OnHide(DESevent eventObject)
        {
            GetInvoke().SetTrigger(DESgirlEyesSprites.closed).SetPause();
        }

        private void OnDelay(DESevent<DESinvoke> eventObject)
        {
            // The invoke's value is the enum member given in the queue or trigger, and it is
            // passed straight to the sprite display.
            GetSprite().SetDisplay(eventObject.target.GetValue());
        }
    }
}
