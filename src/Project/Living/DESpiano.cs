namespace landaRia.Project.Living {
	using global::System.Collections.Generic;
	using UnityEngine;
	using landaRia.Utilities.Audio;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	/// <summary>
	/// <c>DESpiano</c> controls the piano keys and their sounds triggered by touch.
	/// </summary>
	public class DESpiano : DESfigure {
		/// <summary>
		/// Describes the color sprites.
		/// </summary>
		private enum DESpianoSprites {
			idle, play
		}
		/// <summary>Clip for step01.</summary>
		public AudioClip[]       step01Clips;
		/// <summary>Clip for step02.</summary>
		public AudioClip[]       step02Clips;
		/// <summary>Clip for step03.</summary>
		public AudioClip[]       step03Clips;
		/// <summary>The current audio clip group.</summary>
		private AudioClip[]      currentClips;
		/// <summary>The list of clips for randomising without repetition.</summary>
		private List<AudioClip[]> clipList, clipRandom;
		/// <summary>The key list.</summary>
		private List<DESpianoKey> keyList, keyRandom;
		/// <summary>
		/// Configures this object at initialisation.
		/// </summary>
		protected override void Init() {
			OnTouchEvent += OnTouch;
			GetStatus().
				SetEnum<DESpianoStatus>().
					OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESpianoSprites>();
			// The queue plays once (1): 7 seconds after the last collision the status turns to
			// silence, then 2 seconds later back to idle.
			GetInvoke().
				SetQueue(1).
				SetDelay(7f, DESpianoStatus.silence). // silence at 7 sec
				SetDelay(2f, DESpianoStatus.idle).    // wait another 2 sec
					OnDelayEvent += OnDelay;
			// loads all keys
			keyList = GetChildren<DESpianoKey>();
			// assembles clip list
			clipList = new List<AudioClip[]>(
				new AudioClip[][]{
					step01Clips,
					step02Clips,
					step03Clips,
				}
			);
		}
		/// <summary>
		/// Applies the key collision with the piano.
		/// </summary>
		public void SetCollision() {
			// Each key collision restarts the queue, so the 7 second countdown runs from the last
			// note.
			GetInvoke().SetStart();
		}
		/// <summary>
		/// Gets a clip from the current clip group.
		/// </summary>
		/// <returns>The clip.</returns>
		public AudioClip GetClip() {
			// currentClips is only set when the status turns to play, so calling this earlier
			// fails on a null array; an empty group fails as well.
			return currentClips[Random.Range(
				0, currentClips.Length
			)];
		}
		/// <summary>
		/// Handles specification for touch status.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnStatus(DESevent eventObject) {
			DESpianoStatus statusType = GetStatus().GetValue<DESpianoStatus>();
			if(statusType == DESpianoStatus.idle) {
				GetInvoke().SetPause();
				GetSprite().SetDisplay(DESpianoSprites.idle);
			} else if(statusType == DESpianoStatus.play) {
				// updates randomising list on empty
				if(clipRandom == null || clipRandom.Count == 0) {
					// The three groups come in shuffled order with none repeated until all have
					// been used; the current group is passed in, likely so the new round does not
					// start with it.
					clipRandom = new List<AudioClip[]>(clipList);
					DESrandom.List<AudioClip[]>(clipRandom, currentClips);
				}
				// sets the current clips by reorganising the list.
				currentClips = clipRandom[0];
				// Taking from the front empties the list after three plays, which starts a new
				// shuffle on the next play.
				clipRandom.RemoveAt(0);
				// shows the play icon.
				GetSprite().SetDisplay(DESpianoSprites.play);
			} else if(statusType == DESpianoStatus.force) {
				// forcing stops the delay
				GetInvoke().SetPause();
				// updates randomising list on empty
				if(keyRandom == null || keyRandom.Count == 0) {
					keyRandom = new List<DESpianoKey>(keyList);
					// Keys are forced in shuffled order, each once per round, before a new round
					// starts.
					DESrandom.List<DESpianoKey>(keyRandom, null);
				}
				// forces a random key of the randomising list.
				DESpianoKey keyObject = keyRandom[0];
				keyRandom.RemoveAt(0);
				keyObject.SetForce();
			}
		}
		/// <summary>
		/// Handles touching and end of time out.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnTouch(DESevent eventObject) {
			// During force or silence every touch forces another key; in other states a touch
			// steps the status on.
			if(
				GetStatus().IsValue(DESpianoStatus.force) ||
				GetStatus().IsValue(DESpianoStatus.silence)
			) {
				// SetForce sets force again even when force is already active, so each touch
				// raises a new status event.
				GetStatus().SetForce().SetValue(
				   DESpianoStatus.force
				);
			} else {
				GetStatus().SetNext();
			}
		}
		/// <summary>
		/// Has a delay to go to silence or dwindle back to idle.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnDelay(DESevent< DESinvoke> eventObject) {
			// The queue values are piano statuses, so each delay step sets that status directly.
			GetStatus().SetValue(
			   eventObject.target.GetValue<DESpianoStatus>()
			);
		}
	}
}
