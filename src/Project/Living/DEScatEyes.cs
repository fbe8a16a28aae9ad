/*
 * Drives the cat's eye sprites and pupil positions. A queued timer blinks the eyes, closing them
 * after a random 3 to 7 seconds and reopening 0.25 seconds later, while tween states move both
 * pupils to fixed poses or, when the cat is idle, to a fresh random pose on a repeating 2 to 6
 * second timer. Activity of the girl or moose figures pulls the pupils toward them, and a fast or
 * slow one-shot timer later calls SetRestore to return to the pose matching the cat status.
 * SetApply and SetRestore share eyesPosition to track which pose is on screen.
 */
using UnityEngine;

using landaRia.Utilities;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Audio;

namespace landaRia.Project.Living
{
	public class DEScatEyes : DESfigureAnim
	{
		private enum DEScatEyesPosition
		{
			none,
			idle,
			step01,
			step02,
			girl,
			moose
		}

		private enum DEScatEyesSprites
		{
			open,
			closed
		}

		/// <summary>
		/// Pose last selected on the tween; OnGirl and OnMoose compare against it so only the
		/// figure being looked at can end the look, and SetApply skips restarting an unchanged
		/// pose.
		/// </summary>
		private DEScatEyesPosition eyesPosition;

		/// <summary>
		/// Targets of the idle tween state; SetRestore overwrites them before each restart, so
		/// every idle restart moves toward new values.
		/// </summary>
		private DEStweenCalcVector randomLeft;
		private DEStweenCalcVector randomRight;

		/// <summary>
		/// Static, so one linear easing instance is created lazily and shared by every cat eyes
		/// instance.
		/// </summary>
		private static DESeasingMethod easingLeft;
		private static DESeasingMethod easingRight;

		protected override void Init()
		{
			GetSprite().SetEnum<DEScatEyesSprites>();

			// Both handlers run on each status change; OnRestore picks the pupil pose for the new
			// status and OnStatus closes the eye sprite when the status is idle.
			GetStatus().OnStatusEvent += OnRestore;
			GetStatus().OnStatusEvent += OnStatus;

			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			GetRoom().GetFigure<DESgirl>().GetStatus().OnStatusEvent += OnGirl;
			GetRoom().GetFigure<DESmoose>().GetStatus().OnStatusEvent += OnMoose;

			// Each step carries the sprite value to show; OnDelay displays that value when the
			// step fires.
			GetInvoke().SetQueue()
				.SetRandom(3.00F, 7.00F, DEScatEyesSprites.closed)
				.SetDelay(0.25F, DEScatEyesSprites.open)
				.OnDelayEvent += OnDelay;

			// Repeating timer that keeps choosing new idle poses while the cat is idle.
			GetInvoke(DEScatStatus.idle).SetRandom(2.00F, 6.00F).SetRepeat().OnDelayEvent += OnRestore;

			// One-shot timers that end a look at the girl or moose: slow is used when the cat is
			// idle, fast otherwise.
			GetInvoke(DESmanagerNames.slow).SetRandom(2.00F, 3.00F).OnDelayEvent += OnRestore;
			GetInvoke(DESmanagerNames.fast).SetRandom(1.00F, 2.00F).OnDelayEvent += OnRestore;

			// eyes target sets
			randomLeft = DEStweenListen.Target(DEStweenValue.move, Vector3.zero, true);
			randomRight = DEStweenListen.Target(DEStweenValue.move, Vector3.zero, true);

			// tween eyes position
			GetTween().SetState(DEScatEyesPosition.idle)
				.SetTime().SetTrans("cat_eyeOpenPupilL").SetProp(0.75F).SetListen(randomLeft)
				.SetTime().SetTrans("cat_eyeOpenPupilR").SetProp(0.75F).SetListen(randomRight)
				.SetState(DEScatEyesPosition.step01)
				.SetTime().SetTrans("cat_eyeOpenPupilL").SetProp(0.07F).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.09F, 0.79F, 346F), true))
				.SetTime().SetTrans("cat_eyeOpenPupilR").SetProp(0.07F).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.52F, 0.66F, 352F), true))
				.SetState(DEScatEyesPosition.step02)
				.SetTime().SetTrans("cat_eyeOpenPupilL").SetProp(0.07F).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.06F, 0.80F, 354F), true))
				.SetTime().SetTrans("cat_eyeOpenPupilR").SetProp(0.07F).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.55F, 0.68F, 000F), true))
				.SetState(DEScatEyesPosition.girl)
				.SetTime().SetTrans("cat_eyeOpenPupilL").SetProp(0.07F).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.28F, 0.82F, 035F), true))
				.SetTime().SetTrans("cat_eyeOpenPupilR").SetProp(0.07F).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.43F, 0.69F, 033F), true))
				.SetState(DEScatEyesPosition.moose)
				.SetTime().SetTrans("cat_eyeOpenPupilL").SetProp(0.07F).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.24F, 0.90F, 354F), true))
				.SetTime().SetTrans("cat_eyeOpenPupilR").SetProp(0.07F).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.44F, 0.74F, 012F), true));
		}

		private void OnStatus(DESevent eventObject)
		{
			if(GetStatus().IsValue(DEScatStatus.idle))
			{
				GetSprite().SetDisplay(DEScatEyesSprites.closed);
			}
		}

		private void OnShow(DESevent eventObject)
		{
			// Starts the blink queue from the open step.
			GetInvoke().SetTrigger(DEScatEyesSprites.open).SetStart();
		}

		private void OnHide(DESevent eventObject)
		{
			GetInvoke(DEScatStatus.idle).SetPause();

			GetInvoke(DESmanagerNames.slow).SetPause();
			GetInvoke(DESmanagerNames.fast).SetPause();

			// The timers and the pupil tween stop together, so nothing moves the eyes while the
			// figure is hidden; the blink queue is left on the closed value.
			GetInvoke().SetTrigger(DEScatEyesSprites.closed).SetPause();

			GetTween().SetPause();
		}

		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			GetSprite().SetDisplay(eventObject.target.GetValue());
		}

		private void OnRestore(DESevent eventObject)
		{
			SetRestore();
		}

		private void OnGirl(DESevent<DESstatus> eventObject)
		{
			// Hidden eyes ignore the girl, otherwise the look would restart timers that OnHide
			// just paused.
			if(GetFigure().IsHidden() == true)
			{
				return;
			}

			if(eventObject.target.IsValue(DESgirlStatus.idle) == true)
			{
				// Only end the look if the eyes are still on the girl; if they moved to the moose
				// meanwhile, that look stays.
				if(eyesPosition == DEScatEyesPosition.girl)
				{
					SetRestore();
				}
			}
			else
			{
				// SetApply pauses the idle, slow and fast timers, so the one started below is the
				// only one of them running.
				SetApply(DEScatEyesPosition.girl);

				// quick random positions
				GetInvoke(GetStatus().IsValue(DEScatStatus.idle) != true ?  DESmanagerNames.fast : DESmanagerNames.slow).SetStart();
			}
		}

		private void OnMoose(DESevent<DESstatus> eventObject)
		{
			// Same flow as OnGirl, using the moose status and pose.
			if(GetFigure().IsHidden() == true)
			{
				return;
			}

			if(eventObject.target.IsValue(DESmooseStatus.idle) == true)
			{
				if(eyesPosition == DEScatEyesPosition.moose)
				{
					SetRestore();
				}
			}
			else
			{
				SetApply(DEScatEyesPosition.moose);

				// quick random positions
				GetInvoke(GetStatus().IsValue(DEScatStatus.idle) != true ?  DESmanagerNames.fast : DESmanagerNames.slow).SetStart();
			}
		}

// SET
		private void SetRestore()
		{
			// Maps the cat status to a pose; statuses other than idle, step01 and step02 leave the
			// eyes as they are.
			DEScatStatus value = GetStatus().GetValue<DEScatStatus>();
			switch(value)
			{
				case DEScatStatus.idle:
					{
						// Roughly half the time the fraction falls in 0.10 to 0.40, otherwise in
						// 0.70 to 1.00, so the middle of the range is skipped; the same fraction
						// is used for both eyes so they move together.
						float randomTime = Random.value > 0.50F ? Random.Range(0.10F, 0.40F) : Random.Range(0.70F, 1.00F);

						if(easingLeft == null) easingLeft = new DESeasingMethod(DESeasing.Linear);
						Vector3 targetLeft = DESeasing.Target(easingLeft, randomTime, new Vector3(-0.26F, 0.82F, 025F), new Vector3(-0.08F, 0.83F, 037F));

						if(easingRight == null) easingRight = new DESeasingMethod(DESeasing.Linear);
						Vector3 targetRight = DESeasing.Target(easingRight, randomTime, new Vector3(+0.44F, 0.71F, 021F), new Vector3(+0.53F, 0.74F, 039F));

						// Updating the shared targets before SetStart makes the idle tween state
						// head for the new pose.
						randomLeft.SetTarget().SetValue(targetLeft);
						randomRight.SetTarget().SetValue(targetRight);

						// Set directly instead of through SetApply, so the idle pose restarts even
						// when it is already current and the idle timer is not paused.
						eyesPosition = DEScatEyesPosition.idle;

						// apply tween state
						GetTween().SetSelect(DEScatEyesPosition.idle).SetStart();

						// start random eyes positions
						if(GetInvoke(DEScatStatus.idle).IsRunning() != true)
						{
							GetInvoke(DEScatStatus.idle).SetStart();
						}
					}
					break;
				case DEScatStatus.step01:
					{
						SetApply(DEScatEyesPosition.step01);
					}
					break;
				case DEScatStatus.step02:
					{
						SetApply(DEScatEyesPosition.step02);
					}
					break;
			}
		}

		private void SetApply(DEScatEyesPosition paramPosition)
		{
			// stop random eyes positions
			GetInvoke(DEScatStatus.idle).SetPause();

			GetInvoke(DESmanagerNames.slow).SetPause();
			GetInvoke(DESmanagerNames.fast).SetPause();

			// Timers are paused even when the pose is unchanged, but the tween restarts only on a
			// real change.
			if(paramPosition.Equals(eyesPosition) != true)
			{
				eyesPosition = paramPosition;

				// apply tween state
				GetTween().SetSelect(paramPosition).SetStart();
			}
		}
	}
}
