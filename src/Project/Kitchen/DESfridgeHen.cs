/*
 * Animates one hen while the hen status is active. Its sprite appears 0.1 s after that status is
 * set. Each value event from its audio plugin stretches the neck, scaling X and Y to random
 * amounts and back to 1. About 30% of the time the event also turns the whole neck left or right
 * through the tween named random. Idle pauses the timer, stops the audio, hides the sprite and
 * pauses both tweens.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

using UnityEngine;

namespace landaRia.Project.Kitchen
{
	/*
	============================================================================
	DESfridgeHen class
	============================================================================
	*/

	public class DESfridgeHen : DESfigureAnim
	{
		/*
		====================
		Private variables
		====================
		*/
		private static DESeasingMethod easingLeftA, easingLeftB, easingRightA, easingRightB;

		/*
		====================
		Init
		====================
		*/

		protected override void Init()
		{
			//	Set events.

			GetStatus().OnStatusEvent += OnStatus;

			// Hidden from the start, so the hen stays invisible until OnDelay shows it.
			GetSprite().SetTrans(transform).SetHide();
			GetAudio().GetPlugin().OnValueEvent += OnValue;

			//	Tween.

			GetTween()
				.SetTrans("hen_neck")
					.SetProp(0.1f)
					.SetListen(DEStweenListen
						.Target(DEStweenValue.scaleY, 0f, true)
							.SetTarget()
							.SetRandom(1.05f, 1.5f)
							.SetRepeat())
				.SetListen(DEStweenListen
					.Target(DEStweenValue.scaleX, 0f, true)
						.SetTarget()
						.SetRandom(1.02f, 1.15f)
						.SetRepeat())
				.SetProp(0.2f)
				.SetListen(DEStweenListen
					.Target(DEStweenValue.scaleY, 1f, true))
				.SetListen(DEStweenListen
					.Target(DEStweenValue.scaleX, 1f, true));
			
			// Kept as a separate named tween, so the neck turns are started and paused apart from
			// the scale tween.
			GetTween(DEStweenNames.random)
				.SetState(DEStweenNames.left)
					.SetTrans("hen_neck_all")
					.SetProp(0.3f)
					.SetEase(easingLeftA ?? (easingLeftA = new DESeasingMethod(DESeasing.QuadOut)))
						.SetListen(DEStweenListen
							.Target(DEStweenValue.rotZ, 0f, true)
								.SetTarget()
								.SetRandom(5f, 35f)
								.SetRepeat())
					.SetProp(0.3f)
					.SetEase(easingLeftB ?? (easingLeftB = new DESeasingMethod(DESeasing.QuadOut)))
						.SetListen(DEStweenListen
							.Target(DEStweenValue.rotZ, 0f, true)
								.SetTarget()
								.SetRandom(-2f, 5f)
								.SetRepeat())
				.SetState(DEStweenNames.right)
					.SetTrans("hen_neck_all")
					.SetProp(0.2f)
					.SetEase(easingRightA ?? (easingRightA = new DESeasingMethod(DESeasing.QuadOut)))
						.SetListen(DEStweenListen
							.Target(DEStweenValue.rotZ, 0f, true)
								.SetTarget()
								.SetRandom(-2f, 12f)
								.SetRepeat())
					.SetProp(0.3f)
					.SetEase(easingRightB ?? (easingRightB = new DESeasingMethod(DESeasing.QuadOut)))
						.SetListen(DEStweenListen
							.Target(DEStweenValue.rotZ, 0f, true));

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
					GetInvoke().SetPause();
					GetAudio().SetStop();
					GetSprite().SetHide();
					GetTween().SetPause();
					// The two tweens are separate, so each must be paused on its own.
					GetTween(DEStweenNames.random).SetPause();
					break;

				case DESfridgeStatus.hen:
					GetInvoke().SetStart();
					break;
			}
		}

		private void OnValue(DESevent<DESplugin> eventObject)
		{
			// Every value event starts the neck stretch, whether or not a turn follows.
			GetTween().SetStart();

			// Random.value lies in the range 0 to 1, so this branch runs about 30% of the time.
			// The inner test then picks left or right with about equal odds.
			if (Random.value > 0.7f)
			{
				GetTween(DEStweenNames.random)
					.SetSelect(Random.value > 0.5f ? DEStweenNames.left : DEStweenNames.right)
					.SetStart();
			}
		}

		private void OnDelay(DESevent eventObject)
		{
			GetSprite().SetShow();
		}
	}
}
