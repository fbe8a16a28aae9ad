using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using landaRia.Utilities.Events;

namespace landaRia.Utilities.Manager {
	/// <summary>
	/// 
	/// Utility manager: System
	/// - DESinvoke
	/// 
	/// </summary>
	public class DESinvoke : DEScoroutine {
		#region Events
		/// <summary>
		/// Events to handle invoke delay event
		/// </summary>
		public event DESeventDelegate<DESinvoke> OnDelayEvent;
		#endregion

		#region Variables
		private DESinvokeConfig invokeConfig;
		private DESinvokeQueue invokeQueue;
		private List<DESinvokeState> stateList;
		private DESinvokeState stateCurrent;
		/// <summary>
		/// -1 means not running; OnStart sets it to 0 and OnEnd sets it back to -1.
		/// </summary>
		private int invokeCount = -1;
		#endregion

		#region Methods
		protected override void Awake () {
			base.Awake ();
			// The IEnumerable wraps Delay, so each start runs it again against whichever
			// invokeConfig is current at that time.
			SetYield(Delay ());
			OnStartEvent += new DESeventDelegate<DEScoroutine> (OnStart);
			OnEndEvent += new DESeventDelegate<DEScoroutine> (OnEnd);
		}

		/// <summary>
		/// Sets the invoke start routine
		/// </summary>
		public new DESinvoke SetStart () {
			if (invokeQueue != null) {
				// reset previous values
				invokeQueue.SetIndex (-1);
				// Only repeating queues (-1 for endless, or more than 1) keep a pass count.
				if (invokeQueue.GetRepeat () == -1 || invokeQueue.GetRepeat () > 1)
					invokeQueue.SetCount (0);
			}
			base.SetStart ();
			return this;
		}

		/// <summary>
		/// Sets the invoke pause routine
		/// </summary>
		public new DESinvoke SetPause () {
			base.SetPause ();
			return this;
		}

		/// <summary>
		/// Sets the invoke delay (seconds) value
		/// </summary>
		/// <param name="paramTime">Parameter time.</param>
		public DESinvoke SetDelay (Enum enumValue) {
			return SetDelay(1f, enumValue);
		}
		public DESinvoke SetDelay (float paramTime, Enum enumValue = null) {
			if (invokeQueue == null) {
				// create config
				if (invokeConfig == null) invokeConfig = new DESinvokeConfig ();
				// set config with new delay value, but not randomize
				invokeConfig.SetDelay(paramTime, enumValue);
				// update state
				if (stateCurrent != null && stateCurrent.config != invokeConfig) stateCurrent.SetConfig(invokeConfig);

			} else {
				// add item in queue with new delay value, but not randomize
				if (paramTime >= 0f) {
					// In queue mode each call adds a new item; negative delays are ignored.
					invokeQueue.SetItem ((new DESinvokeConfig ()).SetDelay (paramTime, enumValue));
				}
			}
			return this;
		}

		/// <summary>
		/// Sets the invoke random delay (seconds) value
		/// </summary>
		/// <param name="paramMin">Parameter minimum.</param>
		/// <param name="paramMax">Parameter maximum.</param>
		public DESinvoke SetRandom (Enum enumValue) {
			return SetRandom(0f, 1f, enumValue);
		}
		public DESinvoke SetRandom (float paramMin, float paramMax, Enum enumValue = null) {
			if (invokeQueue == null) {
				// create config
				if (invokeConfig == null) invokeConfig = new DESinvokeConfig ();
				// set config with new delay value and randomize
				invokeConfig.SetRandom(paramMin, paramMax, enumValue);
				// update state
				if (stateCurrent != null && stateCurrent.config != invokeConfig) stateCurrent.SetConfig(invokeConfig);
			} else {
				// add item in queue with new delay value and randomize
				if (paramMin >= 0f && paramMin < paramMax) {
					invokeQueue.SetItem ((new DESinvokeConfig ()).SetRandom (paramMin, paramMax, enumValue));
				}
			}
			return this;
		}

		/// <summary>
		/// Sets the invoke repeat times
		/// </summary>
		/// <param name="paramTime">Parameter time.</param>
		public DESinvoke SetRepeat (int repeatTime = -1, Enum enumValue = null) {
			if (invokeQueue == null) {
				// create config
				if (invokeConfig == null) invokeConfig = new DESinvokeConfig ();
				// set config with new repeat value
				invokeConfig.SetRepeat(repeatTime, enumValue);
				// update state
				if (stateCurrent != null && stateCurrent.config != invokeConfig) stateCurrent.SetConfig(invokeConfig);
			} else {
				// take last config and set repeat in queue
				DESinvokeConfig lastConfig = invokeQueue.GetLast ();
				if (lastConfig != null) {
					lastConfig.SetRepeat (repeatTime, enumValue);
				}
			}
			return this;
		}

		/// <summary>
		/// Sets the invoke queue time
		/// </summary>
		/// <param name="queueTime">Queue time.</param>
		public DESinvoke SetQueue (int repeatTime = -1) {
			// Starting a queue drops the single config.
			SetReset ();
			invokeQueue = new DESinvokeQueue ();
			invokeQueue.SetRepeat (repeatTime);

			// update state
			if (stateCurrent != null && stateCurrent.queue != invokeQueue) stateCurrent.SetQueue(invokeQueue);
			return this;
		}

		/// <summary>
		/// Adds the state to select after/before, usefull for timeline
		/// </summary>
		/// <returns>The state.</returns>
		/// <param name="stateID">State I.</param>
		public DESinvoke SetState (Enum stateID) {
			if (stateList == null) stateList = new List<DESinvokeState> ();

			// create a new state, with a config of its own
			stateCurrent = new DESinvokeState(stateID);
			stateList.Add (stateCurrent);
			SetReset ();

			return this;
		}

		/// <summary>
		/// Sets the select the state with id value, usefull for timeline
		/// </summary>
		/// <returns>The select.</returns>
		/// <param name="stateID">State I.</param>
		public DESinvoke SetSelect (Enum stateID) {
			// Pauses first so that the running routine does not keep using the previous config.
			SetPause ();
			if (stateList != null) {
				foreach (DESinvokeState state in stateList) {
					if (state.id.Equals (stateID)) {
						stateCurrent = state;
						invokeConfig = stateCurrent.config;
						invokeQueue = stateCurrent.queue;
						break;
					}
				}
			}
			return this;
		}

		/// <summary>
		/// Sets the trigger event without delay and output current enum id
		/// </summary>
		/// <param name="enumValue">Enum value.</param>
		public DESinvoke SetTrigger (Enum enumValue = null) {
			DESinvokeConfig delayConfig = invokeConfig;

			// create temporary config
			invokeConfig = new DESinvokeConfig ();
			if (enumValue != null)
				invokeConfig.SetValue (enumValue);

			// call delay event
			if (OnDelayEvent != null) OnDelayEvent (new DESevent<DESinvoke>(DESinvokeEvents.OnDelay, this));

			// reset config
			invokeConfig = delayConfig;

			return this;
		}

		/// <summary>
		/// Sets the reset, usefull for queue
		/// </summary>
		public DESinvoke SetReset () {
			invokeConfig = null;
			invokeQueue = null;
			invokeCount = -1;
			return this;
		}

		/// <summary>
		/// Gets the delay.
		/// </summary>
		/// <returns>The delay.</returns>
		public float GetDelay () {
			return invokeConfig == null ? -1f : invokeConfig.delay;
		}

		/// <summary>
		/// Gets the random min and max values.
		/// </summary>
		/// <returns>The random.</returns>
		public Vector2 GetRandom () {
			return invokeConfig == null ? new Vector2 () : new Vector2 (invokeConfig.min, invokeConfig.max);
		}

		/// <summary>
		/// Gets the repeat count
		/// </summary>
		/// <returns>The count.</returns>
		public int GetCount () {
			return invokeCount;
		}

		/// <summary>
		/// Gets the repeat time setting.
		/// </summary>
		/// <returns>The repeat.</returns>
		public int GetRepeat () {
			return invokeConfig == null ? 0 : invokeConfig.repeat;
		}

		/// <summary>
		/// Gets the enum value.
		/// </summary>
		/// <returns>The value.</returns>
		public Enum GetValue () {
			return invokeConfig == null ? null : invokeConfig.value;
		}
		public T GetValue<T> () {
			// Converts through the name, so T must be an enum that has a member with the same
			// name; otherwise Enum.Parse throws.
			return invokeConfig == null || invokeConfig.value == null ? default(T) : (T) Enum.Parse(typeof(T), invokeConfig.value.ToString());
		}

		/// <summary>
		/// Determine is value by parameter information
		/// </summary>
		/// <returns><c>true</c> if is value the specified compareValue; otherwise, <c>false</c>.</returns>
		/// <param name="compareValue">Compare value.</param>
		public bool IsValue (Enum compareValue) {
			return compareValue == null || invokeConfig == null || invokeConfig.value == null ? false : compareValue.Equals(invokeConfig.value);
		}

		/// <summary>
		/// Gets the config.
		/// </summary>
		/// <returns>The config.</returns>
		public DESinvokeConfig GetConfig () {
			return invokeConfig;
		}

		/// <summary>
		/// Gets the queue.
		/// </summary>
		/// <returns>The queue.</returns>
		public DESinvokeQueue GetQueue () {
			return invokeQueue;
		}

		/// <summary>
		/// Gets the state current.
		/// </summary>
		/// <returns>The state.</returns>
		public DESinvokeState GetState () {
			return stateCurrent;
		}

		/// <summary>
		/// Determine is state by parameter information
		/// </summary>
		/// <returns><c>true</c> if is state the specified compareValue; otherwise, <c>false</c>.</returns>
		/// <param name="compareValue">Compare value.</param>
		public bool IsState (Enum compareValue) {
			return compareValue != null && stateCurrent != null && stateCurrent.id != null && compareValue.Equals (stateCurrent.id);
		}
		#endregion
		#region Methods (event handler)
		private IEnumerable Delay () {
			if (invokeConfig != null) {
				// A repeat of -1 loops forever; otherwise the routine fires once per count, for
				// example repeat 3 fires three times.
				while (invokeConfig.repeat == -1 || invokeCount < invokeConfig.repeat) {
					// Min and max of -1 mean no randomness; otherwise a new delay is drawn before
					// each wait.
					if (invokeConfig.min != -1f && invokeConfig.max != -1f)
						invokeConfig.SetTime(UnityEngine.Random.Range (invokeConfig.min, invokeConfig.max));
					yield return new WaitForSeconds (invokeConfig.delay);
					if (OnDelayEvent != null) OnDelayEvent (new DESevent<DESinvoke>(DESinvokeEvents.OnDelay, this));
					invokeCount++;
				}
				// reset time
				if (invokeConfig.min != -1f && invokeConfig.max != -1f) {
					invokeConfig.SetTime(-1f);
				}
			}
		}

		private void OnStart (DESevent eventObject) {
			invokeCount = 0;
			if (invokeQueue != null) {
				if (invokeQueue.GetIndex () == -1) invokeQueue.SetIndex (0);
				// OnStart runs before the coroutine body, so Delay reads the config of the queue
				// item.
				invokeConfig = invokeQueue.GetCurrent ();
			}
		}

		private void OnEnd (DESevent eventObject) {
			invokeCount = -1;
			if (invokeQueue != null) {
				int nextIndex = invokeQueue.GetIndex() + 1;
				// Moves to the next queue item; after the last one, the queue either wraps round
				// or stops, depending on its repeat.
				if (nextIndex < invokeQueue.GetTotal ()) {
					invokeQueue.SetIndex (nextIndex);
					// base.SetStart is used so the index that was just set is not reset to -1.
					base.SetStart ();
				} else {
					// reset index and count
					invokeQueue.SetIndex (-1);
					if (invokeQueue.GetRepeat () == -1 || invokeQueue.GetRepeat () > 1)
						invokeQueue.SetCount (invokeQueue.GetCount () + 1);

					// if repeat queue
					if (invokeQueue.GetRepeat () == -1) {
						base.SetStart ();
					} else if (invokeQueue.GetRepeat () > 1) {
						// A finite queue repeats until its pass count reaches the repeat value,
						// then marks the count with -1.
						if (invokeQueue.GetCount () < invokeQueue.GetRepeat ()) {
							base.SetStart ();
						} else {
							invokeQueue.SetCount (-1);
						}
					}
				}
			}
		}
		#endregion

		#region Static methods
		public static new DESinvoke Find (Transform transObject, Enum paramID = null) {
			return DESmanager.Find<DESinvoke> (transObject, paramID);
		}
		#endregion
	}
}
