using System;
using System.Collections;
using UnityEngine;
using landaRia.Utilities.Events;

namespace landaRia.Utilities.Manager {
	/// <summary>
	/// 
	/// Utility manager: System
	/// - DEScoroutine
	/// 
	/// </summary>
	public class DEScoroutine : DESmanager {
		#region Events
		/// <summary>
		/// (1.1) Event to handle coroutine play event
		/// </summary>
		public event DESeventDelegate<DEScoroutine> OnPlayEvent;

		/// <summary>
		/// (1.2) Event to handle coroutine pause event
		/// </summary>
		public event DESeventDelegate<DEScoroutine> OnPauseEvent;

		/// <summary>
		/// (2.1) Event to handle coroutine start event
		/// </summary>
		public event DESeventDelegate<DEScoroutine> OnStartEvent;

		/// <summary>
		/// (2.2) Event to handle coroutine end event
		/// </summary>
		public event DESeventDelegate<DEScoroutine> OnEndEvent;
		#endregion

		#region Variables
		/// <summary>
		/// The IEnumerable is kept so that each start can get a fresh enumerator, while
		/// coroutineCurrent is the one being run.
		/// </summary>
		private IEnumerable coroutineObject;
		private IEnumerator coroutineCurrent;
		private bool coroutineRunning;
		private bool coroutineFinished;
		private bool coroutineResume;
		private bool coroutinePause;
		#endregion
		#region Methods
		/// <summary>
		/// Pauses when the manager is disabled and resumes when it is enabled again, but only if it
		/// was running at the time of disabling.
		/// </summary>
		protected virtual void Awake () {
			OnEnabledEvent += new DESeventDelegate<DESmanager> (OnEnabled);
			OnDisabledEvent += new DESeventDelegate<DESmanager> (OnDisabled);
		}

		/// <summary>
		/// Sets the routine with a IEnumerator Class
		/// </summary>
		/// <param name="routineObject">Routine object.</param>
		public DEScoroutine SetYield (IEnumerable routineObject) {
			// Stops and clears any previous routine before a new one is installed.
			SetDestroy ();
			coroutineObject = routineObject;
			return this;
		}

		/// <summary>
		/// Gets the routine IEnumerator class.
		/// </summary>
		/// <returns>The yield.</returns>
		public IEnumerable GetYield () {
			return coroutineObject;
		}
			
		/// <summary>
		/// Sets the play routine, Start or Resume this routine
		/// </summary>
		public DEScoroutine SetPlay () {
			if (!GetEnable () || coroutineObject == null) return this;
			
			if (coroutineCurrent == null) {
				SetStart ();
			} else {
				SetResume ();
			}
			return this;
		}

		/// <summary>
		/// Sets the start routine
		/// </summary>
		public DEScoroutine SetStart () {
			if (!GetEnable () || coroutineObject == null) return this;

			// Stops the running enumerator before it is replaced; this pause also fires
			// OnPauseEvent.
			SetPause (); // Kill coroutine previous when set restart
			coroutineCurrent = coroutineObject.GetEnumerator ();
			// The enumerator is still created while inactive, so a later SetPlay resumes it
			// instead of starting it.
			if (isActiveAndEnabled) {
				if (OnStartEvent != null) OnStartEvent (new DESevent<DEScoroutine> (DEScoroutineEvents.OnStart, this));
				StartCoroutine (Routine ());
				if (OnPlayEvent != null) OnPlayEvent (new DESevent<DEScoroutine> (DEScoroutineEvents.OnPlay, this));
			}
			return this;
		}

		/// <summary>
		/// Sets the resume routine
		/// </summary>
		public DEScoroutine SetResume () {
			if (!GetEnable () || coroutineObject == null) return this;

			// Resumes only a routine that was started, is not running and has not finished.
			if (coroutineCurrent != null && !coroutineRunning && !coroutineFinished) {
				StartCoroutine (Routine ());
				if (OnPlayEvent != null) OnPlayEvent (new DESevent<DEScoroutine> (DEScoroutineEvents.OnPlay, this));
			}

			return this;
		}

		/// <summary>
		/// Sets the pause routine
		/// </summary>
		public DEScoroutine SetPause () {
			if (coroutineCurrent != null && coroutineRunning) {
				// The flag stops Routine from firing OnEndEvent after this stop.
				coroutinePause = true;
				StopCoroutine (coroutineCurrent);
				coroutineRunning = false;

				if (OnPauseEvent != null) OnPauseEvent (new DESevent<DEScoroutine>(DEScoroutineEvents.OnPause, this));
			}
			return this;
		}

		/// <summary>
		/// Sets the toggle routine, Start > Pause > Resume
		/// </summary>
		public DEScoroutine SetToggle () {
			if (!coroutineRunning) {
				SetPlay ();
			} else {
				SetPause ();
			}
			return this;
		}

		/// <summary>
		/// Sets the destroy routine, Coroutine Object is null
		/// </summary>
		public DEScoroutine SetDestroy () {
			if (coroutineObject != null) {
				SetPause ();
				coroutineCurrent = null;
				coroutineObject = null;
				coroutineResume = false;
			}
			return this;
		}

		/// <summary>
		/// Determines whether this instance is running.
		/// </summary>
		/// <returns><c>true</c> if this instance is running; otherwise, <c>false</c>.</returns>
		public bool IsRunning () {
			return coroutineRunning;
		}

		/// <summary>
		/// Determines whether this instance is finished and was not paused.
		/// </summary>
		/// <returns><c>true</c> if this instance is running; otherwise, <c>false</c>.</returns>
		public bool IsFinished () {
			return coroutineFinished;
		}

		IEnumerator Routine () {
			if (coroutineCurrent != null) {
				coroutineRunning = true;
				coroutineFinished = false;
				coroutinePause = false;
				// Waits for the nested coroutine; one stopped by a pause never ends, so this wrapper
				// waits on for ever and only a run to its end reaches the bookkeeping below.
				yield return StartCoroutine (coroutineCurrent);
				coroutineRunning = false;
				coroutineFinished = true;
				// Clearing the enumerator makes the next SetPlay start again instead of resuming.
				coroutineCurrent = null;

				if (!coroutinePause && OnEndEvent != null) 
					OnEndEvent (new DESevent<DEScoroutine>(DEScoroutineEvents.OnEnd, this));
			}
		}
		#endregion
		#region Event handler
		/// <summary>
		/// Calls when manager Enabled
		/// </summary>
		private void OnEnabled (DESevent eventObject) {
			if (coroutineResume) {
				coroutineResume = false;
				SetResume ();
			}
		}

		/// <summary>
		/// Calls when manager Disabled
		/// </summary>
		private void OnDisabled (DESevent eventObject) {
			if (coroutineRunning) {
				SetPause ();
				coroutineResume = true;
			}
		}
		#endregion

		#region Static methods
		public static new DEScoroutine Find (Transform transObject, Enum paramID = null, DEScoroutine compareObject = null) {
			// compareObject is ignored.
			return DESmanager.Find<DEScoroutine> (transObject, paramID);
		}
		#endregion
	}
}
