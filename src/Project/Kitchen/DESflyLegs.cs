/*
 * Makes a fly twitch its four legs one at a time. Each leg has its own tween state. The state
 * rotates the leg by a random angle and then springs it back to zero with an elastic ease. Init
 * wires the status and hide events, builds the four states, sets up a timer with a random delay
 * and saves each leg's rotation. The status handler starts or pauses that timer, and every timer
 * tick starts the state of one leg picked at random. Hiding pauses the tween and the timer and
 * puts the saved rotations back.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
	/*
	============================================================================
	DESflyLegs class
	============================================================================
	*/

	public class DESflyLegs : DESfigureAnim
	{
		/*
		====================
		Private variables
		====================
		*/
		private enum DESflyLegsSprites
		{
			/// <summary>
			/// These members are the keys of the four tween states, and OnDelay maps the random
			/// numbers 0 to 3 onto them in this order.
			/// </summary>
			legA,
			legB,
			legC,
			legD
		}

		/// <summary>
		/// Found by child name in Init and used both by the tween states and by the rotation cache.
		/// </summary>
		private Transform flyLegA,
						  flyLegB,
						  flyLegC,
						  flyLegD;

		/// <summary>
		/// Static, so each easing is built once by the first Init that runs and is then shared by
		/// every instance.
		/// </summary>
		private static DESeasingMethod easingLegA,
									   easingLegB,
									   easingLegC,
									   easingLegD;

		/*
		====================
		Init
		====================
		*/

		protected override void Init()
		{
			//	Set events.

			GetStatus().OnStatusEvent += OnStatus;
			// Hiding resets the legs, so this subscription keeps a hidden fly from staying in a
			// half-twitched pose.
			GetFigure().OnHideEvent += OnHide;

			//	Get sprites.

			flyLegA = GetTrans("legA");
			// Legs A and B tilt toward negative angles (-3 to -9), while legs C and D tilt toward
			// positive angles (9 to 15).
			flyLegB = GetTrans("legB");
			flyLegC = GetTrans("legC");
			flyLegD = GetTrans("legD");

			//	Set tween.

			GetTween()
				.SetState(DESflyLegsSprites.legA)
				.SetTrans(flyLegA)
				.SetProp()
				.SetDuration(0.1f, 0.4f)
				.SetListen(DEStweenListen
					.Target(DEStweenValue.rotZ, 0f, true)
						.SetTarget()
						.SetRandom(-3f, -9f)
						.SetRepeat())
				.SetProp()
				.SetDuration(0.2f, 0.8f)
				.SetEase(easingLegA ?? (easingLegA = new DESeasingMethod(DESeasing.ElasticOut)))
				.SetListen(DEStweenListen
					.Target(DEStweenValue.rotZ, 0f, true))
				.SetState(DESflyLegsSprites.legB)
					.SetTrans(flyLegB)
					.SetProp()
					.SetDuration(0.1f, 0.4f)
					.SetListen(DEStweenListen
						.Target(DEStweenValue.rotZ, 0f, true)
							.SetTarget()
							.SetRandom(-3f, -9f)
							.SetRepeat())
					.SetProp()
					.SetDuration(0.2f, 0.8f)
					.SetEase(easingLegB ?? (easingLegB = new DESeasingMethod(DESeasing.ElasticOut)))
					.SetListen(DEStweenListen
						.Target(DEStweenValue.rotZ, 0f, true))
				.SetState(DESflyLegsSprites.legC)
					.SetTrans(flyLegC)
					.SetProp()
					.SetDuration(0.1f, 0.4f)
					.SetListen(DEStweenListen
						.Target(DEStweenValue.rotZ, 0f, true)
							.SetTarget()
							.SetRandom(9f, 15f)
							.SetRepeat())
					.SetProp()
					.SetDuration(0.2f, 0.8f)
					.SetEase(easingLegC ?? (easingLegC = new DESeasingMethod(DESeasing.ElasticOut)))
					.SetListen(DEStweenListen
						.Target(DEStweenValue.rotZ, 0f, true))
				.SetState(DESflyLegsSprites.legD)
					.SetTrans(flyLegD)
					.SetProp()
					.SetDuration(0.1f, 0.4f)
					.SetListen(DEStweenListen
						.Target(DEStweenValue.rotZ, 0f, true)
							.SetTarget()
							.SetRandom(9f, 15f)
							.SetRepeat())
					.SetProp()
					.SetDuration(0.2f, 0.8f)
					.SetEase(easingLegD ?? (easingLegD = new DESeasingMethod(DESeasing.ElasticOut)))
					.SetListen(DEStweenListen
						.Target(DEStweenValue.rotZ, 0f, true));

			//	Set invoke.

			GetInvoke()
				.SetQueue(-1)
				.SetRandom(0f, 1f)
				.OnDelayEvent += OnDelay;

			//	We're done!

			DEScache.Rotation(DEScacheType.save, flyLegA);
			// Saved after the tweens are built, this is the rest pose that OnHide brings back.
			DEScache.Rotation(DEScacheType.save, flyLegB);
			DEScache.Rotation(DEScacheType.save, flyLegC);
			DEScache.Rotation(DEScacheType.save, flyLegD);
		}

		/*
		====================
		OnEvent
		====================
		*/

		private void OnStatus(DESevent eventObject)
		{
			// Only idle and play are handled. Any other status leaves the twitch timer as it is.
			switch (GetStatus().GetValue<DESflyStatus>())
			{
				// Idle only pauses the timer, so no new twitch begins; a twitch already running is
				// left to finish.
				case DESflyStatus.idle:
					GetInvoke().SetPause();
					break;

				case DESflyStatus.play:
					GetInvoke().SetStart();
					break;
			}
		}

		/// <summary>
		/// Pausing the tween before the restore keeps a running twitch from writing over the
		/// rotations that are put back.
		/// </summary>
		private void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
			GetInvoke().SetPause();
			DEScache.Rotation(DEScacheType.restore, flyLegA);
			DEScache.Rotation(DEScacheType.restore, flyLegB);
			DEScache.Rotation(DEScacheType.restore, flyLegC);
			DEScache.Rotation(DEScacheType.restore, flyLegD);
		}

		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			// The integer overload of Random.Range excludes the upper bound, so it returns 0 to 3.
			// Each leg therefore has an equal chance of being picked.
			switch (Random.Range(0, 4))
			{
				case 0:
					//	Leg A.

					GetTween().SetSelect(DESflyLegsSprites.legA).SetStart();
					break;

				case 1:
					//	Leg B.

					GetTween().SetSelect(DESflyLegsSprites.legB).SetStart();
					break;

				case 2:
					//	Leg C.

					GetTween().SetSelect(DESflyLegsSprites.legC).SetStart();
					break;

				case 3:
					//	Leg D.

					GetTween().SetSelect(DESflyLegsSprites.legD).SetStart();
					break;
			}
		}
	}
}
