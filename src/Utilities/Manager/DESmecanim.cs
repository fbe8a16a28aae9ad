/*
 * Drives the Animator on the same GameObject through a chained builder. SetState picks a state,
 * SetFade, SetTime, SetNorm or SetRandom set how it starts, and SetPlay starts it and then clears
 * those settings. States are found among the controller's clips whose names contain an underscore
 * followed by the state name. SetEvent registers timed events for the chosen state. A
 * DESmecanimEvent behaviour then calls GetEvents and SetDispatch, which raise OnEnter, OnTime and
 * OnExit, and also OnState when the entered clip differs from the cached one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using landaRia.Utilities.Events;

namespace landaRia.Utilities.Manager
{
	public class DESmecanim : DESmanager
	{
		public event              DESeventDelegate<DESmecanim> OnStateEvent;
		public event              DESeventDelegate<DESmecanim> OnEnterEvent;
		public event              DESeventDelegate<DESmecanim> OnTimeEvent;
		public event              DESeventDelegate<DESmecanim> OnExitEvent;

		private Animator          animatorObject;

		private string            stateName;
		private float             fadeDuration;
		/// <summary>
		/// -1 marks the start offset as unset; SetPlay treats 0 the same way, because it only
		/// checks for values above 0.
		/// </summary>
		private float             regularTime = -1;
	    private float             normalizedTime = -1;

	    /// <summary>
	    /// lastState is the clip seen most recently; cacheState is the clip OnStateEvent was last
	    /// raised for.
	    /// </summary>
	    private AnimationClip     lastState;
		private AnimationClip     cacheState;
		private List<DESmecanimTime> timeList;
		private DESmecanimTime    lastEvent;

		private void Awake()
		{
			animatorObject = GetComponent<Animator>();
		}

		public DESmecanim SetState(Enum stateID)
		{
			// A name with no matching clip is ignored, and the previously chosen state is kept.
			if(IsValid(stateID))
			{
				stateName = stateID.ToString();
			}
			return this;
		}

	    public DESmecanim SetState(string stateName)
	    {
			if(IsValid(stateName))
			{
			    this.stateName = stateName;
			}
			return this;
		}

	    public DESmecanim SetFade(float fadeDuration)
	    {
		    this.fadeDuration = fadeDuration;
		    return this;
		}

		public DESmecanim SetTime(float regularTime)
		{
			// Clamped to the length of the chosen clip, so this depends on SetState having been
			// called first.
			this.regularTime = Mathf.Clamp(regularTime, 0, GetLength(stateName));
			return this;
		}

	    public DESmecanim SetNorm(float normalizedTime)
	    {
			this.normalizedTime = Mathf.Clamp01(normalizedTime);
			return this;
		}

		public DESmecanim SetRandom()
		{
			normalizedTime = UnityEngine.Random.Range(0f, 1f);
			return this;
		}

		public DESmecanim SetPlay()
		{
			if(animatorObject != null && stateName != null)
			{
				lastState = GetState(stateName);
				if(lastState != cacheState)
				{
					cacheState = lastState;
					if(OnStateEvent != null)
					{
						OnStateEvent(new DESevent<DESmecanim>(DESmecanimEvents.OnState, this));
					}
				}
				// regularTime, in seconds, takes priority over normalizedTime. Under a cross-fade
				// a normalized start is converted to seconds, so 0.5 of a 2 s clip starts at 1 s.
				if(fadeDuration > 0)
				{
					if(regularTime > 0)
					{
						animatorObject.CrossFadeInFixedTime(stateName, fadeDuration, -1, regularTime);
					}
					else if(normalizedTime > 0)
					{
						animatorObject.CrossFadeInFixedTime(stateName, fadeDuration, -1, normalizedTime * GetLength(stateName));
					}
					else
					{
						animatorObject.CrossFadeInFixedTime(stateName, fadeDuration);
					}
				}
				else
				{
					// Layer -1 lets the Animator use the first layer that holds the state.
					if(regularTime > 0)
					{
						animatorObject.PlayInFixedTime(stateName, -1, regularTime);
					}
					else if(normalizedTime > 0)
					{
						animatorObject.Play(stateName, -1, normalizedTime);
					}
					else
					{
						animatorObject.Play(stateName);
					}
				}
				// Settings are cleared after every play, so the next play needs SetState again.
				SetReset();
			}
			return this;
		}

	    public DESmecanim SetNone()
	    {
		    if(animatorObject != null)
		    {
				lastState = GetState(DESstateID.none);
				if(lastState != cacheState)
				{
					cacheState = lastState;
					if(OnStateEvent != null)
					{
						OnStateEvent(new DESevent<DESmecanim>(DESmecanimEvents.OnState, this));
					}
				}
				// Plays the state named after DESstateID.none.
				animatorObject.Play(DESstateID.none.ToString());
				SetReset();
			}
		    return this;
		}

		public DESmecanim SetReset()
		{
			stateName = null;
			fadeDuration = -1;
			regularTime = -1;
	        normalizedTime = -1;
			return this;
		}

		public DESmecanim SetEvent(float paramTime, bool isNorm=false)
		{
			// The cast selects the string overload, so the event's name becomes null rather than
			// the "none" default.
			return SetEvent(paramTime, (string)null, isNorm);
		}

		public DESmecanim SetEvent(float paramTime, Enum paramID, bool isNorm=false)
		{
			return SetEvent(paramTime, paramID.ToString(), isNorm);
		}

		public DESmecanim SetEvent(float paramTime, string paramName, bool isNorm=false)
		{
			// An event is recorded only while a state is chosen, which means after SetState and
			// before SetPlay clears it. isNorm makes paramTime a fraction of the clip instead of
			// seconds.
			if(stateName != null)
			{
				if(timeList == null)
				{
					timeList = new List<DESmecanimTime>();
				}
				DESmecanimTime timeItem = new DESmecanimTime();
				timeItem.stateName = stateName;
				timeItem.eventTime = paramTime;
				timeItem.isNorm = isNorm;
				timeItem.eventName = paramName;
				timeList.Add(timeItem);
			}
			return this;
		}

		public Animator GetAnimator()
		{
			return animatorObject;
		}

		public void SetDispatch(DESmecanimEvents eventType, AnimatorStateInfo stateInfo, DESmecanimTime timeItem=null)
		{
			lastState = GetState(stateInfo);
			// Stored so that handlers can read the event through IsValue and GetTime; it is null
			// for enter and exit dispatches.
			lastEvent = timeItem;
			if(timeItem != null)
			{
				// Marked as fired so the update loop in DESmecanimEvent skips it until the state
				// is entered again.
				timeItem.isDispatch = true;
			}
			if(eventType == DESmecanimEvents.OnEnter)
			{
				if(lastState != cacheState)
				{
					cacheState = lastState;
					if(OnStateEvent != null)
					{
						OnStateEvent(new DESevent<DESmecanim>(DESmecanimEvents.OnState, this));
					}
				}
				if(OnEnterEvent != null)
				{
					OnEnterEvent(new DESevent<DESmecanim>(DESmecanimEvents.OnEnter, this));
				}
			}
			else if(eventType == DESmecanimEvents.OnTime)
			{
				if(OnTimeEvent != null)
				{
					OnTimeEvent(new DESevent<DESmecanim>(DESmecanimEvents.OnTime, this));
				}
			}
			else if(eventType == DESmecanimEvents.OnExit)
			{
				if(OnExitEvent != null)
				{
					OnExitEvent(new DESevent<DESmecanim>(DESmecanimEvents.OnExit, this));
				}
			}
			// After the handlers run, lastState falls back to the cached clip, so time or exit
			// callbacks for another clip don't change what GetState() returns afterwards.
			if(lastState != cacheState)
			{
				lastState = cacheState;
			}
		}

		public List<DESmecanimTime> GetEvents(AnimatorStateInfo stateInfo)
		{
			AnimationClip state = GetState(stateInfo);
			List<DESmecanimTime> result = new List<DESmecanimTime>();
			if(timeList != null)
			{
				foreach(DESmecanimTime item in timeList)
				{
					// Matched by substring on the clip name; isDispatch is reset so each entry
					// into the state can fire the event again.
					if(state != null && state.name.Contains(item.stateName))
					{
						item.isDispatch = false;
						result.Add(item);
					}
				}
			}
			return result;
		}

		public AnimationClip GetState()
		{
			return lastState;
		}

		public AnimationClip GetState(Enum stateID)
		{
			return GetState(stateID.ToString());
		}

		public AnimationClip GetState(string stateName)
		{
			foreach(AnimationClip item in animatorObject.runtimeAnimatorController.animationClips)
			{
				// The first clip in array order wins, so "Idle" can match "Hero_Idle" or
				// "Hero_IdleLong", whichever comes first.
				if(item.name.Contains("_" + stateName))
				{
					return item;
				}
			}
			return null;
		}

		public AnimationClip GetState(AnimatorStateInfo stateInfo)
		{
			AnimationClip result = null;
			foreach(AnimationClip item in animatorObject.runtimeAnimatorController.animationClips)
			{
				// The text after the last underscore is used as the state name, so "Hero_Idle" is
				// tested as "Idle".
				string[] temp = item.name.Split('_');
				string name = temp[temp.Length-1];
				if(stateInfo.IsName(name))
				{
					result = item;
					break;
				}
			}
			return result;
		}

		public float GetLength(Enum stateID)
		{
			return GetLength(stateID.ToString());
		}

		public float GetLength(string stateName)
		{
			AnimationClip clip = GetState(stateName);
			if(clip != null)
			{
				return clip.length;
			}
			// Returns -1 when no clip matches.
			return -1;
		}

		public bool IsState(Enum paramID)
		{
			return IsState(paramID.ToString());
		}

		public bool IsState(string paramName)
		{
			return lastState != null && lastState.name.Contains(paramName);
		}

		public bool IsValue(Enum paramID)
		{
			return IsValue(paramID.ToString());
		}

		public bool IsValue(string paramName)
		{
			// Compares names exactly; events registered without a name match only null.
			return lastEvent != null && lastEvent.eventName == paramName;
		}

		public float GetTime()
		{
			// Returns -1 unless the last dispatch carried a timed event.
			return lastEvent == null ? -1 : lastEvent.eventTime;
		}

		private bool IsValid(Enum stateID)
		{
			return IsValid(stateID.ToString());
		}

		private bool IsValid(string stateName)
		{
			foreach(AnimationClip item in animatorObject.runtimeAnimatorController.animationClips)
			{
				if(item.name.Contains("_" + stateName))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds a DESmecanim when none with that id exists on the transform.
		/// </summary>
		public static DESmecanim Find(Transform transObject, Enum paramID=null)
		{
			return DESmecanim.Find<DESmecanim>(transObject, paramID);
		}
	}
}
