/*
 * Shows the fridge door and ends the close sequence. Any status other than idle starts a 0.1 s
 * timer. When it fires, cow or hen switches the sprite to the open door, and close sets the status
 * back to idle. Idle shows the closed door and pauses the timer. The figure's show event sets the
 * closed sprite and its hide event sets the open one.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	/*
	============================================================================
	DESfridgeDoor class
	============================================================================
	*/

	public class DESfridgeDoor : DESfigureAnim
	{
		/*
		====================
		Private variables
		====================
		*/
		private enum DESfridgeSprites
		{
			fridge_doorClosed,
			fridge_doorOpen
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

			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			//	Sprite.

			GetSprite()
				.SetEnum<DESfridgeSprites>();

			//	Set invoke.

			GetInvoke()
				.SetDelay(0.1f)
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
					GetSprite().SetDisplay(DESfridgeSprites.fridge_doorClosed);
					GetInvoke().SetPause();
					break;

				// Covers cow, hen and close, so the door waits 0.1 s before it reacts to any of
				// them.
				default:
					GetInvoke().SetStart();
					break;
			}
		}

		private void OnShow(DESevent eventObject)
		{
			GetSprite().SetDisplay(DESfridgeSprites.fridge_doorClosed);
		}

		private void OnHide(DESevent eventObject)
		{
			GetSprite().SetDisplay(DESfridgeSprites.fridge_doorOpen);
		}

		private void OnDelay(DESevent eventObject)
		{
			switch (GetStatus().GetValue<DESfridgeStatus>())
			{
				case DESfridgeStatus.cow:
				case DESfridgeStatus.hen:
					//	Singers are on, light turns on.
					
					GetSprite().SetDisplay(DESfridgeSprites.fridge_doorOpen);
					break;

				// Setting idle here returns the fridge to rest, and the idle branches of the
				// status handlers are where each part shuts off.
				case DESfridgeStatus.close:
					//	Fridge has closed, back to idle.

					GetStatus().SetValue(DESfridgeStatus.idle);
					break;
			}
		}
	}
}
