/*
 * Runs a single flame particle. Awake gives it a random size, builds a show state that fades it in
 * and out while drifting left, and a hide state that fades it out. It then starts the show state.
 * The exit handler destroys the object.
 */
using UnityEngine;
using System;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
		public class DESdragonFireItem: MonoBehaviour
		{
				private void Awake()
				{
						// X scale is random in 0.75–2 and Y in 0.2–1; Z is 0.
						transform.localScale		= new Vector3(UnityEngine.Random.Range(0.75f,2f),UnityEngine.Random.Range(0.2f,1f),0f);

						// Awake runs during Instantiate before parenting, so localPosition.x is 0
						// and the drift range is 0 to -0.8. The show alpha peaks at a random
						// 0.35–0.85.
						DEStween.Find(transform).SetState(DEStweenNames.show).SetTime()																													.SetProp(0.35f).SetListen(DEStweenListen.Alpha(UnityEngine.Random.Range(0.35f,0.85f),0.1f))																										.SetProp(0.25f).SetListen(DEStweenListen.Alpha(0f))																				.SetTime()																																				.SetProp(0.7f).SetListen(DEStweenListen.Random(DEStweenValue.posX, transform.localPosition.x, transform.localPosition.x - 0.8f))		.SetState(DEStweenNames.hide).SetProp(0.25f).SetListen(DEStweenListen.Alpha(0f))																																																																																				.OnExitEvent		+= OnExit;

						DEStween.Find(transform).SetSelect(DEStweenNames.show).SetStart();
				}

				// On Exit
				private void OnExit(DESreferer<DEStween,DEStweenData> eventObject)
				{
						// Only exits for which IsState() holds destroy the particle.
						if(eventObject.referer.IsState())
						{ 
								DestroyObject(gameObject);
						}
				}
		}
}
