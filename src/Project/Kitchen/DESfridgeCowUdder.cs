/*
 * Pulses the cow's udder to the room master's beat while the cow sings. The cow status subscribes
 * to the master's beat event and idle unsubscribes from it. OnBeat counts the referers named
 * "beat" and starts a half-second elastic scale tween on every other one.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
	/*
	============================================================================
	DESfridgeCowUdder class
	============================================================================
	*/

	public class DESfridgeCowUdder : DESfigureAnim
	{
		/*
		====================
		Private variables
		====================
		*/
		private int			beatCounter = 1;
		/// <summary>
		/// Static, so it is built once and shared by all instances.
		/// </summary>
		private static DESeasingMethod easingUdder;

		/*
		====================
		Init
		====================
		*/

		protected override void Init()
		{
			//	Set events.

			GetStatus().OnStatusEvent += OnStatus;

			//	Tween.

			GetTween()
				.SetTrans("fridge_cowUdder")
					.SetProp(0.5f)
						.SetEase(easingUdder ?? (easingUdder = new DESeasingMethod(DESeasing.ElasticOut)))
						.SetListen(DEStweenListen
							.Target(DEStweenValue.scaleX, 1f, 1.05f))
						.SetListen(DEStweenListen
							.Target(DEStweenValue.scaleY, 1f, 1.1f));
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
					// Unsubscribing on idle stops the pulse from going on after the fridge
					// switches off.
					GetRoom().GetMaster().OnBeatEvent -= OnBeat;
					break;

				case DESfridgeStatus.cow:
					GetRoom().GetMaster().OnBeatEvent += OnBeat;
					break;
			}
		}

		private void OnBeat(DESreferer<DESmaster, string> eventObject)
		{
			// Events from the master with any other referer are ignored.
			if (eventObject.referer == "beat")
			{
				// The counter starts at 1. The 1st beat starts the tween and sets the counter to
				// 2, the 2nd beat resets it to 1, and the 3rd starts the tween again. The counter
				// is not reset on idle, so after a restart the pulse continues the count where it
				// stopped.
				if (beatCounter < 2)
				{
					GetTween().SetStart();
					beatCounter++;
				}
				else
					beatCounter = 1;
			}
		}
	}
}
