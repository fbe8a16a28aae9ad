using System.Collections.Generic;

using landaRia.Utilities.Events;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	/*
	============================================================================
	DESfridge class
	============================================================================
	*/

	public class DESfridge : DESfigure
	{
		/*
		====================
		Private variables
		====================
		*/

		private DESfridgeCow			fridgeCow;
		/// <summary>
		/// Every hen child starts together when the hen status is reached.
		/// </summary>
		private List<DESfridgeHen>		fridgeHens;
		/// <summary>
		/// Blocks touches until OnDelay clears it 0.1 s later. This drops repeated taps while a
		/// status change is under way.
		/// </summary>
		private bool					touchWait;

		/*
		====================
		Init
		====================
		*/

		protected override void Init()
		{
			//	Set events.

			OnTouchEvent += OnTouch;
			
			// SetEnum registers the status type that the child figures read through
			// GetValue<DESfridgeStatus>().
			GetStatus()
				.SetEnum<DESfridgeStatus>()
				.OnStatusEvent += OnStatus;

			// The singers start only when the open clip ends, so the song never overlaps the door
			// sound.
			GetAudio().OnEndEvent += OnEnd;

			//	Get children components.

			fridgeCow = GetChild<DESfridgeCow>();
			fridgeHens = GetChildren<DESfridgeHen>();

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
			// Clip index 0 is the open sound and 1 is the close sound, so the clip order on the
			// audio component must match.
			switch (GetStatus().GetValue<DESfridgeStatus>())
			{
				case DESfridgeStatus.cow:
				case DESfridgeStatus.hen:
					//	Fridge opens and light comes on, play "Open" clip.

					GetAudio().SetTrack(0).SetPlay();
					break;

				case DESfridgeStatus.close:
					//	Fridge closes and light turns off, play "Close" clip.

					GetAudio().SetTrack(1).SetPlay();
					break;
			}
		}

		private void OnTouch(DESevent eventObject)
		{
			if (touchWait)
				return;

			// In close, a touch changes nothing but still starts the debounce.
			switch (GetStatus().GetValue<DESfridgeStatus>())
			{
				case DESfridgeStatus.idle:
					//	Fridge is off, check if we wake up or ignore the fridge.
					
					GetStatus().SetRandom(DESfridgeStatus.idle, DESfridgeStatus.close);
					// Picks cow or hen at random; idle and close are left out.
					break;

				case DESfridgeStatus.cow:
				case DESfridgeStatus.hen:
					//	Fridge is on, we have to close it.

					GetStatus().SetValue(DESfridgeStatus.close);
					break;
			}

			touchWait = true;
			GetInvoke().SetStart();
		}

		private void OnEnd(DESevent eventObject)
		{
			switch (GetStatus().GetValue<DESfridgeStatus>())
			{
				// The status is read when the clip ends. If the fridge was closed during the open
				// clip, no song starts.
				case DESfridgeStatus.cow:
					//	Play the cow song.

					fridgeCow.GetAudio().SetPlay();
					break;

				case DESfridgeStatus.hen:
					//	Play the hen song.

					foreach (DESfridgeHen fridgeHen in fridgeHens)
						fridgeHen.GetAudio().SetPlay();
					break;

				default:
					//	Leave the fridge be.

					break;
			}
		}

		private void OnDelay(DESevent eventObject)
		{
			touchWait = false;
		}
	}
}
