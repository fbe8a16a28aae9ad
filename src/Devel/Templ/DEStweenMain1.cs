/*
 * Builds a DEStween for this transform with a repeat of -1 and two SetTime groups. Each group
 * takes SetProp(2) and a list of named transitions, each paired with a listener from
 * DEStweenListen: Trace, Circle, Rotate and Shake in the first group, and Trace, Target and Change
 * on rotZ, posY and scaleX in the second. The whole chain is built before OnStart is subscribed
 * and SetStart is called. OnStart removes every child of the first child. OnDebug scales up the
 * last of those children on OnTime events and logs events whose referer is a prop.
 */
using System;
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Devel.Templ
{
	/// <summary>
	/// Usage
	/// </summary>

	public class DEStweenMain1: MonoBehaviour
	{
		private DEStween tweenObject;

		void Start()
		{
			tweenObject = DEStween
                .Find(transform, null)
                .SetRepeat(-1)
				.SetTime()
					.SetProp(2)
					.SetTrans("dots")
					.SetListen(
						DEStweenListen.Trace(Color.red, 7)
					)
					.SetTrans("circle 360")
					.SetListen(
						DEStweenListen.Circle(1f, 0f, 360f, false)
                    )
					.SetTrans("rotate 360")
					.SetListen(
						DEStweenListen.Rotate(1f, 180, 360, false)
                    )
					.SetTrans("pos shake")
					.SetListen(
						DEStweenListen.Shake(0.5f)
                    )
                .SetTime()
					.SetProp(2)
					.SetLoop(0)
					.SetTrans("dots")
					.SetListen(
						DEStweenListen.Trace(Color.yellow, 7)
					)
					.SetTrans("rotZ full")
					.SetListen(
						DEStweenListen.Target(DEStweenValue.rotZ, 360f, true)
					)
					.SetTrans("rotZ center")
					.SetListen(
						DEStweenListen.Target(DEStweenValue.rotZ, 360f, true)
					)
					.SetTrans("rotZ half")
					.SetListen(
						DEStweenListen.Target(DEStweenValue.rotZ, 90f, -90f)
                    )
					.SetTrans("posY target")
					.SetListen(
						DEStweenListen.Target(DEStweenValue.posY, 3.84f, true)
                    )
					.SetTrans("posY change")
					.SetListen(
						DEStweenListen.Change(DEStweenValue.posY, 3.84f, true)
                    )
					.SetTrans("scaleX target")
					.SetListen(
						DEStweenListen.Target(DEStweenValue.scaleX, 2f, true)
                    )
					.SetTrans("scaleX change")
					.SetListen(
						DEStweenListen.Change(DEStweenValue.scaleX, 1f, true)
                    )
				;

            tweenObject.OnStartEvent += OnStart;

			tweenObject.SetStart();
		}

        void OnStart(DESevent eventObject)
        {
            Transform tweenParents = transform.GetChild(0);
            
            // Counting down from the last index keeps each index valid. Destroy only takes effect
            // at the end of the frame in Unity, so childCount does not change during this loop.
            for(int i=tweenParents.childCount-1;i>=0;i--)
            {
                Destroy(tweenParents.GetChild(i).gameObject);
            }
        }

        void OnDebug(DESreferer<DEStween, DEStweenData> eventObject)
        {
            if(eventObject.type.Equals(DEStweenEvents.OnTime))
            {
                Transform tweenParents = transform.GetChild(0);
                // childCount - 1 selects the last child. If there are no children the index is -1
                // and GetChild throws.
                tweenParents.GetChild(tweenParents.childCount - 1).transform.localScale = Vector3.one*2;
            }

            if(eventObject.referer.type == DEStweenTypes.prop)
            {
                Debug.Log(eventObject.type + " " + eventObject.referer);
            }
        }
	}
}
