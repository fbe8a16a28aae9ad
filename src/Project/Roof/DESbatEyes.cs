/*
 * Blinks the bat's eyes with an endlessly repeating invoke queue: after a random 3 to 7 seconds
 * the eyes open, and 0.25 seconds later they close. Each step passes its sprite value to OnDelay.
 * Idle shows the eyes closed and restarts blinking; play holds them open and pauses blinking. Show
 * and hide set the trigger to open or closed before starting or pausing.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	/// <seealso cref="landaRia.Project.Roof.DESfigureAnim" />
	public class DESbatEyes : DESfigureAnim
	{
		private enum DESbatEyesSprites
		{
			closed,
			open
		}

		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetSprite().SetEnum<DESbatEyesSprites>();
			this.GetFigure().OnShowEvent += this.OnShow;
			this.GetFigure().OnHideEvent += this.OnHide;
			this.GetInvoke().SetQueue(-1).SetRandom(3f, 7f, DESbatEyesSprites.open).SetDelay(0.25f, DESbatEyesSprites.closed).OnDelayEvent += this.OnDelay;
		}
		/// <param name="eventObject">The event object.</param>
		private void OnStatus(DESevent eventObject)
		{
			DESbatStatus batStatus = this.GetStatus().GetValue<DESbatStatus>();
			if (batStatus == DESbatStatus.idle)
			{
				this.GetSprite().SetDisplay(DESbatEyesSprites.closed);
				this.GetInvoke().SetStart();
				return;
			}
			// Close and any other status leave the eyes and the blink timer as they are.
			if (batStatus != DESbatStatus.play)
			{
				return;
			}
			this.GetSprite().SetDisplay(DESbatEyesSprites.open);
			this.GetInvoke().SetPause();
		}
		/// <param name="eventObject">The event object.</param>
		private void OnShow(DESevent eventObject)
		{
			this.GetInvoke().SetTrigger(DESbatEyesSprites.open).SetStart();
		}
		/// <param name="eventObject">The event object.</param>
		private void OnHide(DESevent eventObject)
		{
			this.GetInvoke().SetTrigger(DESbatEyesSprites.closed).SetPause();
		}

		/// <param name="eventObject">The event object.</param>
		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			// The invoke's value is the sprite enum attached to the step that fired, so it can be
			// displayed directly.
			this.GetSprite().SetDisplay(eventObject.target.GetValue());
		}
	}
}
