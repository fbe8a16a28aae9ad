using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	/*
	============================================================================
	DESfridgeCow class
	============================================================================
	*/

	public class DESfridgeCow : DESfigureAnim
	{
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
				.SetTrans(transform)
				.SetHide();

			//	Invoke.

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
			// This runs on the shared fridge status, which all the fridge parts follow.
			switch (GetStatus().GetValue<DESfridgeStatus>())
			{
				case DESfridgeStatus.idle:
					//	Everything off.

					GetInvoke().SetPause();
					GetAudio().SetStop();
					// Hiding happens straight away on idle. Showing waits 0.1 s in OnDelay, in
					// step with the door's light change.
					GetSprite().SetHide();
					GetMecanim().SetNone();
					break;

				case DESfridgeStatus.cow:
					//	Cow sings.

					GetInvoke().SetStart();
					// The cow sprite stays hidden until OnDelay fires, even though the animation
					// is already playing.
					GetMecanim().SetState(DESmanagerNames.play).SetPlay();
					break;
			}
		}

		private void OnDelay(DESevent eventObject)
		{
			GetSprite().SetShow();
		}
	}
}
