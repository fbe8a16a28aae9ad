/*
 * Moves the tub body's 2D rigidbody with the tub status. Show launches it upward under light
 * gravity, plays a one-shot track, and advances the status after 0.75. Step01 restores heavy
 * gravity with a looped, synced track, and step02 raises the push force. On each master loop a
 * coin flip decides whether the body jumps, and the audio is muted on loops where it does not.
 */
using System;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DEStubCorpus : DESfigureAnim
	{
		// Private Variables

		private Rigidbody2D rigidCorpus;
		private bool tubJump;


        // Public Variables

		public float threshold = 0.07f;
		public float tubForce;


		// Protected Methods

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;

			GetAudio().GetPlugin().OnInsideEvent += OnInside;
            GetRoom().GetMaster().OnLoopEvent += OnLoop;

			rigidCorpus = GetComponent<Rigidbody2D>();
			// Only the show branch starts this delay, so the move from show to the next status
			// comes 0.75 after the launch.
			GetInvoke().SetDelay(0.75f).OnDelayEvent += OnDelay;
		}


		// Private Methods

		private void OnStatus(DESevent eventObject)
		{
			DEStubStatus tubStatus = GetStatus().GetValue<DEStubStatus>();

			if (tubStatus == DEStubStatus.idle)
			{
				GetAudio().SetStop();
			}
            else if (tubStatus == DEStubStatus.show)
            {
                GetAudio().SetSync(false);
                GetAudio().GetSource().loop = false;
                GetAudio().GetSource().mute = false;
                GetAudio().SetTrack(1).SetPlay();

                rigidCorpus.gravityScale = 0.5f;
                rigidCorpus.AddForce(Vector3.up * 550);

                GetInvoke().SetStart();
			}
            else if (tubStatus == DEStubStatus.step01)
			{
                rigidCorpus.gravityScale = 5;
                tubJump = false;

                GetAudio().SetSync(true);
                GetAudio().GetSource().loop = true;
				// tubJump was just set to false, so the loop starts muted until OnLoop rolls a
				// jump.
				GetAudio().GetSource().mute = !tubJump;
				GetAudio().SetTrack().SetPlay();
                tubForce = 1200;
			}
            else if (tubStatus == DEStubStatus.step02)
            {
                tubForce = 1500;
            }
		}


		private void OnInside(DESevent eventObject)
		{
			if (tubJump)
			{
				// Each inside event pushes the body up only on loops that rolled a jump, with
				// force 1200 in step01 and 1500 in step02.
				rigidCorpus.AddForce(Vector3.up * tubForce);
			}
		}


		private void OnLoop(DESevent eventObject)
		{
			// Each loop has an even chance of jumping, and the mute follows the roll.
			tubJump = UnityEngine.Random.value >= 0.5f;
			GetAudio().GetSource().mute = !tubJump;
		}


		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
            GetFigure().GetStatus().SetNext();
		}
	}
}
