/*
 * Shows the ghost's eyes and makes them blink. In idle they are hidden and the invoke is paused.
 * In step01 they show open and a queued invoke starts, with a random 2 to 4 step tagged closed and
 * a 0.1 delay tagged open. Each delay event displays the sprite value the invoke carries.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;

	public class DESghostEyes : DESfigureAnim
	{
		#region Private Enum
		private enum DESghostEyesSprites
		{
			open,
			closed
		}
		#endregion

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESghostEyesSprites>().SetHide();
			// Registers the eye sprite as conflicting with the parent body's sprite.
			GetParent<DESghostBody>().GetSprite().SetConflict(GetSprite());
			GetInvoke().SetQueue().SetRandom(2, 4, DESghostEyesSprites.closed).SetDelay(0.1f, DESghostEyesSprites.open).OnDelayEvent += OnDelay;
		}

		#region Status

		void OnStatus(DESevent eventObject)
		{
			switch (GetStatus().GetValue<DESghostStatus>())
			{
				case DESghostStatus.idle:
					GetSprite().SetHide();
					GetInvoke().SetPause();
					break;

				case DESghostStatus.step01:
					GetSprite().SetDisplay(DESghostEyesSprites.open);
					GetInvoke().SetStart();
					break;
			}
		}

		void OnDelay(DESevent<DESinvoke> eventObject)
		{
			GetSprite().SetDisplay(eventObject.target.GetValue());
		}

		#endregion Status
	}
}
