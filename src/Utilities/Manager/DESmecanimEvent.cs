/*
 * Animator state behaviour that forwards state enter, timed-update and exit callbacks to the
 * DESmecanim on the animator's GameObject. On enter it fetches the timed events registered for the
 * entered clip. On each update it fires every event not yet dispatched whose time has passed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace landaRia.Utilities.Manager
{
	public class DESmecanimEvent : StateMachineBehaviour
	{
		private DESmecanim          mecanimObject;
		private List<DESmecanimTime> timeList;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			SetEvent(animator, DESmecanimEvents.OnEnter, stateInfo);
			// Must run after SetEvent, because SetEvent is what locates mecanimObject.
			timeList = mecanimObject.GetEvents(stateInfo);
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(timeList == null)
			{
				return;
			}
			foreach(DESmecanimTime item in timeList)
			{
				// The %1 keeps only the progress within the current loop: normalizedTime 2.3 gives
				// 0.3, which for a 2 s clip compares 0.6 s against a seconds-based eventTime. Each
				// event fires once per entry into the state, not once per loop.
				if(!item.isDispatch && (item.isNorm && stateInfo.normalizedTime%1 >= item.eventTime || !item.isNorm && stateInfo.normalizedTime%1*stateInfo.length >= item.eventTime))
				{
					SetEvent(animator, DESmecanimEvents.OnTime, stateInfo, item);
				}
			}
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			SetEvent(animator, DESmecanimEvents.OnExit, stateInfo);
		}

		private void SetEvent(Animator animator, DESmecanimEvents eventType, AnimatorStateInfo stateInfo, DESmecanimTime timeItem=null)
		{
			if(mecanimObject == null)
			{
				mecanimObject = DESmecanim.Find(animator.transform);
			}
			if(mecanimObject != null)
			{
				mecanimObject.SetDispatch(eventType, stateInfo, timeItem);
			}
		}
	}
}
