/*
 * Drives the stove's random hop animations. Init builds four tween states (left, right, up, down)
 * that move the stove_body, stove_footL and stove_footR transforms, and it subscribes to status,
 * hide and tween-exit events. When the status becomes play, OnStatus picks one of the four states
 * at random, starts it and plays the audio track paired with it. When a tween exits and IsState()
 * holds, OnExit sets the status back to idle. Hiding the figure pauses whichever tween is running.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project.Kitchen
{
	public class DESstoveAnim : DESfigureAnim
	{
		/// <summary>
		/// The subscriptions are made here so they exist before any status change arrives. In this
		/// class, OnStatus is the only path that starts a tween, and OnExit is the only one that
		/// returns the status to idle.
		/// </summary>
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnHideEvent += OnHide;

			// The chain is read in order. Each SetState opens a named state, and each SetTrans
			// switches which transform the following SetProp, SetEase and SetListen steps apply
			// to. In every state, each transform's last move target is its rest pose. For example,
			// stove_body always ends at (0.1, -1.25, 0) and stove_footR at (0.44, 0.28, 30).
			GetTween()
				.SetState(DEStweenNames.left)

					.SetTime().SetTrans("stove_body").SetProp(0.2f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.17f, -1.3f, 5f), true))
					.SetProp(0.4f, 0.5f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.1f, -1.25f, 0f), true))
					.SetTime().SetTrans("stove_footL").SetProp(0.2f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.5f, 0.08f, 325f), true))
					.SetProp(0.4f, 0.5f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.5f, 0.08f, 0f), true))
					.SetState(DEStweenNames.right)
					.SetTime().SetTrans("stove_body").SetProp(0.2f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.07f, -1.27f, 355f), true))
					.SetProp(0.4f, 0.5f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.1f, -1.25f, 0f), true))
					.SetTime().SetTrans("stove_footR").SetProp(0.2f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.46f, 0.23f, 66f), true))
					.SetProp(0.4f, 0.5f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.44f, 0.28f, 30f), true))
					.SetState(DEStweenNames.up)
					.SetTime().SetTrans("stove_body").SetProp(0.3f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.1f, -0.9f, 0f), true))
					.SetProp(0.4f, 0.2f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.1f, -1.25f, 0f), true))
					.SetTime().SetTrans("stove_footL").SetProp(0.2f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.32f, -0.05f, 28f), true))
					.SetProp(0.15f).SetLoop(0).SetRepeat(2)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 20f, true))
					.SetProp(0.2f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.5f, 0.08f, 0f), true))
					.SetTime().SetTrans("stove_footR").SetProp(0.2f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.3f, 0.1f, -7f), true))
					.SetProp(0.15f).SetLoop(0).SetRepeat(2)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 20f, true))
					.SetProp(0.2f)

					.SetEase(DESeasing.CircOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.44f, 0.28f, 30f), true))
					.SetState(DEStweenNames.down)
					.SetTime().SetTrans("stove_body").SetProp(0.35f)

					.SetEase(DESeasing.ExpoOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.08f, -1.38f, 357f), true))
					.SetProp(0.5f)

					.SetEase(DESeasing.BackOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.1f, -1.25f, 0f), true))
					.SetTime().SetTrans("stove_footL").SetProp(0.35f)

					.SetEase(DESeasing.ExpoOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.5f, 0.08f, 325f), true))
					.SetProp(0.5f)

					.SetEase(DESeasing.BackOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(-0.5f, 0.08f, 0f), true))
					.SetTime().SetTrans("stove_footR").SetProp(0.35f)

					.SetEase(DESeasing.ExpoOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.46f, 0.23f, 66f), true))
					.SetProp(0.5f)

					.SetEase(DESeasing.BackOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.44f, 0.28f, 30f), true))
					.OnExitEvent += OnExit;
		}

		/// <summary>
		/// Only the play status does anything here; any other value leaves the current tween
		/// untouched.
		/// </summary>
		private void OnStatus(DESevent eventObject)
		{
			DESstoveStatus status = GetStatus().GetValue<DESstoveStatus>();

			if(status == DESstoveStatus.play)
			{
				// Random.value lies in [0, 1] inclusive, so the four quarter-wide ranges cover
				// every value and the final <= 1f test always passes when it is reached. For
				// example, 0.6 fails the first two tests and starts down with track 2.
				float random = UnityEngine.Random.value;

				if(random <= 0.25f)
				{
					// Each branch pairs a tween state with an audio track: up with 0, right with
					// 1, down with 2, left with 3. Keep the pairs together when editing.
					GetTween().SetSelect(DEStweenNames.up).SetStart();
					GetFigure().GetAudio().SetTrack(0).SetPlay();
				}
				else if(random <= 0.5f)
				{
					GetTween().SetSelect(DEStweenNames.right).SetStart();
					GetFigure().GetAudio().SetTrack(1).SetPlay();
				}
				else if(random <= 0.75f)
				{
					GetTween().SetSelect(DEStweenNames.down).SetStart();
					GetFigure().GetAudio().SetTrack(2).SetPlay();
				}
				else if(random <= 1f)
				{
					GetTween().SetSelect(DEStweenNames.left).SetStart();
					GetFigure().GetAudio().SetTrack(3).SetPlay();
				}
			}
		}

		/// <summary>
		/// Only the tween is paused; the status value is left unchanged here.
		/// </summary>
		private void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
		}

		/// <summary>
		/// Returns the status to idle when the exiting tween satisfies IsState(), so the stove is
		/// not left in play after its animation ends.
		/// </summary>
		private void OnExit(DESreferer<DEStween, DEStweenData> eventObject)
		{
			if(eventObject.referer.IsState())
				GetStatus().SetValue(DESstoveStatus.idle);
		}
	}
}
