/*
 * A puppet that pops up from behind a dresser and is driven by its parent DESdresserTheatre. Init
 * builds named tween states (show, then hide or croc, and scream), with a different set for human
 * and croc puppets. The theatre starts show through SetShow, and the puppet reports back with
 * SetReady. The theatre then calls SetHide or SetNext, which schedule a follow-up state through
 * the invoke delay; OnDelay starts that state. When that state ends, the puppet reports SetIdle.
 * Tween enter events switch between the front and side sprites and pick the audio track for each
 * state.
 */
using UnityEngine;
using landaRia.Utilities.Base;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Living
{
	public class DESdresserPuppet : DESfigureAnim
	{
		/// <summary>
		/// Tween state names, also used as prop tags so OnEnter and OnExit can tell which state a
		/// tween belongs to.
		/// </summary>
		private enum DESdresserTweens { show, croc, scream, hide }
		/// <summary>
		/// Sprite slots: the front sprite is shown while the puppet pops up, the side sprite while
		/// it screams or does the croc move.
		/// </summary>
		private enum DESdresserPosition { front, side }

		#region
		/* PUBLIC */

		public DESdresserPuppet()
		{

		}

		protected override void Init()
		{
			// get status

			GetStatus().OnStatusEvent += OnStatus;

			// set puppet sprites

			GetSprite()
			.SetEnum <DESdresserPosition>()
			.SetHide();

			// check puppet figure

			GetFigure().OnHideEvent += OnHide;
			// A switch stops audio as well as pausing, while a plain hide only pauses the pending
			// delay and tween.
			GetFigure().OnSwitchEvent += OnSwitch;

			// get invoke

			GetInvoke().OnDelayEvent += OnDelay;

			// get props

			DESprops propFront = GetTrans("front").GetComponent <DESprops>();
			DESprops propSide = GetTrans("side").GetComponent <DESprops>();
			// Head part names are built by dropping the last character of the front prop's first
			// name and appending a suffix, so "bodyF" gives "bodyHead"; an empty name makes
			// Substring throw.
			string headF = (propFront.GetName(0)).Substring(0, propFront.GetName(0).Length - 1) + "Head";
			string headP = (propFront.GetName(0)).Substring(0, propFront.GetName(0).Length - 1) + "EyePupil";
			// Same rule on the side prop, giving the head transform used while the puppet faces
			// sideways.
			string headS = (propSide.GetName(0)).Substring(0, propSide.GetName(0).Length - 1) + "Head";

			// The croc set defines no hide state. The theatre calls SetHide only when both puppets
			// in a pair are human, and a croc always continues with croc or scream.
			if (!isCroc())
			{
				// create animation tweens for human

				GetTween()

				// SHOW

				.SetState(DESdresserTweens.show)
				.SetTrans(propFront.GetName(0))
				.SetTime()
				.SetProp(DESdresserTweens.show)
				.SetDuration(0.85f)
				.SetEase(new DESeasingMethod(DESeasing.BackOut))
				.SetListen(DEStweenListen.Target(DEStweenValue.pos, propFront.GetPosition(1), propFront.GetPosition(0)))
				.SetTime()
				.SetProp(0.85f)
				.SetLoop(0.25f)
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, propFront.GetRotationZ(0, -5), propFront.GetRotationZ(0, 0)))
				.SetTime()
				.SetTrans(headF)
				.SetProp(0.85f)
				.SetLoop(0.25f)
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, isLeft() ? -5 : 5, isLeft() ? 5 : -5))
				.SetProp(0.85f)
				.SetLoop(0.25f)
				.SetRepeat(5)
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, isLeft() ? -2 : 2, isLeft() ? 2 : -2))
				.SetTime()
				.SetTrans(headP)
				.SetProp(0.1f)
				.SetListen(DEStweenListen.Target(DEStweenValue.pos, Vector3.zero, true))
				.SetProp(2f)
				.SetDelay(0.75f)
				.SetLoop(0)
				.SetRepeat(2)
				.SetListen(DEStweenListen.Shake(0.03f))

				// HIDE

				.SetState(DESdresserTweens.hide)
				.SetTrans(propFront.GetName(0))
				.SetTime()
				.SetProp(DESdresserTweens.hide)
				.SetDelay(0.4f)
				.SetDuration(0.5f)
				.SetListen(DEStweenListen.Target(DEStweenValue.pos, propFront.GetPosition(0), true))
				.SetTime()
				.SetProp(0.6f)
				.SetLoop(0)
				.SetListen(DEStweenListen.Change(DEStweenValue.rotZ, isLeft() ? 10 : -10, true))
				.SetTime()
				.SetTrans(headF)
				.SetProp(0.6f)
				.SetLoop(0)
				.SetListen(DEStweenListen.Change(DEStweenValue.rotZ, isLeft() ? 10 : -10, true))

				// SCREAM

				.SetState(DESdresserTweens.scream)
				.SetTrans(propSide.GetName(0))
				.SetTime()
				.SetProp(DESdresserTweens.scream)
				.SetDuration(0.6f)
				.SetLoop(0)
				.SetListen(DEStweenListen.Target(DEStweenValue.move, propSide.GetMove(1), propSide.GetMove(0)))
				.SetProp(0.2f)
				.SetListen(DEStweenListen.Target(DEStweenValue.move, propSide.GetMove(2), true))
				.SetTime()
				.SetTrans(headS)
				.SetProp(0.2f)
				.SetRepeat(3)
				.SetLoop(0.25f)
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, isLeft() ? 20 : -20, isLeft() ? -10 : 10))
				;
			}
			else
			{
				// create animation tweens for croc

				GetTween()

				// SHOW

				.SetState(DESdresserTweens.show)
				.SetTrans(propFront.GetName(0))
				.SetTime()
				.SetProp(DESdresserTweens.show)
				.SetDuration(1f)
				.SetEase(new DESeasingMethod(DESeasing.BackOut))
				.SetListen(DEStweenListen.Target(DEStweenValue.pos, propFront.GetPosition(1), propFront.GetPosition(0)))
				.SetTime()
				.SetTrans(headF)
				.SetProp(1f)
				.SetLoop(0.25f)
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, isLeft() ? 10 : -10, isLeft() ? -10 : 10))
				.SetTime()
				.SetTrans(headP)
				.SetProp(0.1f)
				.SetListen(DEStweenListen.Target(DEStweenValue.posX, 0f, true))
				.SetProp(0.5f)
				.SetDelay(0.7f)
				.SetListen(DEStweenListen.Target(DEStweenValue.posX, isLeft() ? 0.03f : -0.03f, 0f))

				// CROC

				.SetState(DESdresserTweens.croc)
				.SetTrans(propSide.GetName(0))
				.SetTime()
				.SetProp(DESdresserTweens.croc)
				.SetDuration(0.2f)
				.SetListen(DEStweenListen.Target(DEStweenValue.move, propSide.GetMove(1), propSide.GetMove(0)))
				.SetProp(0.2f)
				.SetListen(DEStweenListen.Target(DEStweenValue.move, propSide.GetMove(2), true))
				.SetProp(0.3f)
				.SetDelay(0.5f)
				.SetListen(DEStweenListen.Target(DEStweenValue.move, propSide.GetMove(3), true))
				.SetTime()
				.SetTrans(headS)
				.SetProp(0.4f)
				.SetLoop(0)
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -20, 0))
				.SetProp(0.4f)
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -10, true))
				.SetProp(0.3f)
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -30, true))

				// SCREAM

				.SetState(DESdresserTweens.scream)
				.SetTrans(propSide.GetName(0))
				.SetTime()
				.SetProp(DESdresserTweens.scream)
				.SetDuration(0.2f)
				.SetRepeat(4)
				.SetLoop(0)
				.SetListen(DEStweenListen.Target(DEStweenValue.move, propSide.GetMove(2), propSide.GetMove(1)))
				.SetProp(0.2f)
				.SetListen(DEStweenListen.Target(DEStweenValue.move, propSide.GetMove(3), true))
				.SetTime()
				.SetTrans(headS)
				.SetProp(0.2f)
				.SetRepeat(4)
				.SetLoop(0.25f)
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -10, 30))
				.SetProp(0.3f)
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -30, true))
				;
			}

				// get tween

			GetTween().OnEnterEvent += OnEnter;
			// Entering a tween drives sprites and audio, and leaving one reports progress to the
			// theatre.
			GetTween().OnExitEvent += OnExit;
		}

		/// <summary>
		/// Case-sensitive substring test on the GameObject name.
		/// </summary>
		public bool isCroc()
		{
			return name.Contains("croc");
		}

		/// <summary>
		/// Any uppercase L anywhere in the name counts as left. The result flips the sign of every
		/// head rotation, so left and right puppets tilt as mirror images.
		/// </summary>
		public bool isLeft()
		{
			return name.Contains("L");
		}

		/// <summary>
		/// The delay staggers the two puppets of a round; see DESdresserTheatre.OnStatus.
		/// </summary>
		public void SetShow(float delayTime)
		{
			GetTween().GetState(DESdresserTweens.show).SetDelay(delayTime).SetSelect(DESdresserTweens.show).SetStart();
		}

		public void SetHide()
		{
			// Resets any pending invoke, then waits a random 0.3 to 0.8 seconds before OnDelay
			// starts the hide state.
			GetInvoke().SetReset().SetDelay(DESdresserTweens.hide).SetRandom(0.3f, 0.8f).SetStart();
		}

		public void SetNext(float delayTime, bool doubleCroc)
		{
			// A croc paired with a human does its croc move, and a croc paired with another croc
			// screams. A human always screams.
			DESdresserTweens nextTween = isCroc() && !doubleCroc ? DESdresserTweens.croc : DESdresserTweens.scream;
			GetInvoke().SetReset().SetDelay(delayTime, nextTween).SetStart();
		}

		#endregion
		/* PRIVATE */

		private void OnStatus(DESevent eventObject)
		{
			// Only the idle value matters here: it hides both sprite slots.
			DESdresserStatus value = GetStatus().GetValue <DESdresserStatus>();

			if (value == DESdresserStatus.idle)
			{
				GetSprite().SetHide();
			}
		}

		private void OnHide(DESevent eventObject)
		{
			GetInvoke().SetPause();
			GetTween().SetPause();
		}

		/// <summary>
		/// Stops the current track so no sound carries over after the switch.
		/// </summary>
		private void OnSwitch(DESevent eventObject)
		{
			GetAudio().SetStop();
			GetInvoke().SetPause();
			GetTween().SetPause();
		}

		private void OnDelay(DESevent <DESinvoke> eventObject)
		{
			// The invoke's stored value is the tween enum given to SetDelay, so the same handler
			// starts hide, croc or scream.
			GetTween().SetSelect(eventObject.target.GetValue()).SetStart();
		}

		private void OnEnter(DESreferer <DEStween, DEStweenData> eventObject)
		{
			// IsProp matches the enum tag given to the first SetProp of each state in Init.
			if (eventObject.referer.IsProp(DESdresserTweens.show))
			{
				GetSprite().SetDisplay(DESdresserPosition.front);
				GetAudio().SetTrack(0).SetPlay();
			}
			else if (eventObject.referer.IsProp(DESdresserTweens.hide))
			{
				// Random.Range with ints excludes the upper bound, so track 4 or 5.
				GetAudio().SetTrack(Random.Range(4, 6)).SetPlay();
			}
			else if (eventObject.referer.IsProp(DESdresserTweens.scream) || eventObject.referer.IsProp(DESdresserTweens.croc))
			{
				// Scream states repeat. Acting only on repeat 0 switches sprites and starts the
				// sound once, not on every cycle.
				if (eventObject.referer.repeat == 0)
				{
					GetSprite().SetDisplay(DESdresserPosition.side);

					// A human picks track 1 or 2 at random. A croc uses track 2 for scream and
					// track 1 for the croc move.
					int track = !isCroc() ? Random.Range(1, 3) : eventObject.referer.IsProp(DESdresserTweens.scream) ? 2 : 1;
					GetAudio().SetTrack(track).SetPlay();
				}
			}
		}

		private void OnExit(DESreferer <DEStween, DEStweenData> eventObject)
		{
			if (eventObject.referer.IsProp(DESdresserTweens.show))
			{
				// Show has finished, so the theatre counts this puppet as ready; see
				// DESdresserTheatre.SetReady.
				GetParent <DESdresserTheatre>().SetReady(this);
			}
			else if (eventObject.referer.IsState() && !eventObject.referer.IsState(DESdresserTweens.show))
			{
				// The end of any state other than show counts as the puppet finishing its round.
				GetParent <DESdresserTheatre>().SetIdle(this);
			}
		}
	}
}
