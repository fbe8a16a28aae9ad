/*
 * Makes the cow's eyes blink while the cow status is active. A timer runs a queue of steps, and
 * each step tags its delay with the open or closed sprite. OnDelay shows the sprite carried by the
 * step that fired. Init hides the eyes and registers them as a conflict with the parent cow's
 * sprite. Idle hides them and pauses the timer, and the cow status starts the timer.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	/*
	============================================================================
	DESfridgeCowEyes class
	============================================================================
	*/

	public class DESfridgeCowEyes : DESfigureAnim
	{
		/*
		====================
		Private variables
		====================
		*/
		private enum DESfridgeCowEyesSprites
		{
			closed,
			open
		}

		/*
		====================
		Init
		====================
		*/

		protected override void Init()
		{
			//	Set events.

			GetStatus().OnStatusEvent += OnStatus;

			//	Sprite.

			GetSprite()
				.SetEnum<DESfridgeCowEyesSprites>()
				.SetHide();

			//	Connect parent renderer for conflicts.

			GetParent<DESfridgeCow>().GetSprite().SetConflict(GetSprite());

			//	Set invoke.

			GetInvoke()
				.SetQueue(-1)
					.SetDelay(0.1f, DESfridgeCowEyesSprites.open)
					.SetRandom(2f, 4f, DESfridgeCowEyesSprites.closed)
					.SetDelay(0.25f, DESfridgeCowEyesSprites.open)
				.OnDelayEvent += OnDelay;
		}

		/*
		====================
		OnEvent
		====================
		*/

		private void OnStatus(DESevent eventObject)
		{
			switch (GetStatus().GetValue<DESfridgeStatus>())
			{
				case DESfridgeStatus.idle:
					GetSprite().SetHide();
					GetInvoke().SetPause();
					break;

				case DESfridgeStatus.cow:
					GetInvoke().SetStart();
					break;
			}
		}

		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			// The value is the enum attached to the step that fired. The eyes open after 0.1 s,
			// close after a random 2 to 4 s, and open again after 0.25 s.
			GetSprite().SetDisplay(eventObject.target.GetValue());
		}
	}
}
