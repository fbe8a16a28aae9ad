/*
 * Blinks the singer's eyes. The figure's show event starts an invoke queue with the eyes open, and
 * its hide event pauses the queue on closed; each finished step shows its sprite.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public class DESsingerEyes : DESfigureAnim
	{
		// Private Types

		private enum DESsingerEyesSprites
		{

			open,
			closed
		}


		// Protected Methods

		protected override void Init()
		{
			GetSprite().SetEnum<DESsingerEyesSprites>();

			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			// There are two steps: the eyes close after a random wait of 3 to 7, then open again
			// after 0.25. OnDelay shows the sprite that the finished step carries.
			GetInvoke().SetQueue()
					   .SetRandom(3, 7, DESsingerEyesSprites.closed)
					   .SetDelay(0.25f, DESsingerEyesSprites.open)
					   .OnDelayEvent += OnDelay;
		}


		// Private Methods

		private void OnShow(DESevent eventObject)
		{
			GetInvoke().SetTrigger(DESsingerEyesSprites.open).SetStart();
		}


		private void OnHide(DESevent eventObject)
		{
			GetInvoke().SetPause().SetTrigger(DESsingerEyesSprites.closed);
		}


		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			GetSprite().SetDisplay(eventObject.target.GetValue<DESsingerEyesSprites>());
		}
	}
}
