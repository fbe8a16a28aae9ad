/*
 * Spawns flame particles as children while the dragon breathes fire, timed by the parent dragon's
 * mecanim events. A fire status sets a flag. Mecanim start and repeat events start a random-delay
 * invoke, and each delay spawns one random prefab, up to maxCount children. A trigger event lights
 * the stove, and pause or reset stops spawning. Back in idle, spawning and audio stop, the stove
 * goes out once, and existing particles play their hide tween. Hiding the figure destroys them at
 * once.
 */
using UnityEngine;
using System;

using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{		
		public class DESdragonFire: DESfigureAnim
		{
				/// <summary>
				/// Must hold at least one prefab; OnDelay picks an index with Random.Range(0,
				/// Length).
				/// </summary>
				public GameObject[]			prefab;
				/// <summary>
				/// Limit on this transform's total child count, checked before each spawn.
				/// </summary>
				public int							maxCount;

				// Property
				private DESstoveFire							stoveFire;
				/// <summary>
				/// Set when fire status begins, so the idle branch switches the stove off only once
				/// per fire.
				/// </summary>
				private bool											fireStatus				= false;

				// Init
				protected override void Init()
				{
						GetStatus().OnStatusEvent					+= OnStatus;

						GetFigure().OnHideEvent						+= OnHide;

						GetParent<DESdragonAnim>().GetMecanim().OnTimeEvent		+= OnTime;

						GetInvoke()				.SetRandom(0f,0.03f).SetRepeat(-1).OnDelayEvent	+= OnDelay;

						// The room must contain a DESstove figure with a DESstoveFire anim when
						// Init runs.
						stoveFire											= GetRoom().GetFigure<DESstove>().GetAnim<DESstoveFire>();
				}

				private void OnStatus(DESevent eventObject)
				{ 
						if(GetStatus().IsValue(DESdragonStatus.idle))
						{
								GetInvoke().SetPause();
								GetFigure().GetAudio().SetStop();

								if(fireStatus == true)
								{
										stoveFire.SetFire(false);
										fireStatus		= false;
								}
								// Oculta fuego
								DESdragonFireItem[] items = this.GetComponentsInChildren<DESdragonFireItem>();
								foreach(DESdragonFireItem item in items)
								{
										// Plays the hide state that DESdragonFireItem.Awake built
										// for each particle.
										DEStween.Find(item.transform).SetSelect(DEStweenNames.hide).SetStart();
								}
						}
						else if(GetStatus().IsValue(DESdragonStatus.fire))
						{
								fireStatus				= true;
						}
				}

				private void OnHide(DESevent eventObject)
				{		
						DESdragonFireItem[] items	= this.GetComponentsInChildren<DESdragonFireItem>();
						foreach(DESdragonFireItem item in items)
						{
								// Immediate removal with no fade, unlike the idle case.
								DestroyObject(item.gameObject);
						}
				}

				// OnTime
				private void OnTime(DESevent<DESmecanim> eventObject)
				{
						if(GetStatus().IsValue(DESdragonStatus.fire))
						{
								// Start plays the audio once; repeat only restarts spawning.
								if(eventObject.target.IsValue(DESmanagerNames.start) || eventObject.target.IsValue(DESmanagerNames.repeat))
								{
										GetInvoke().SetStart();
										if(eventObject.target.IsValue(DESmanagerNames.start))
										{
												GetFigure().GetAudio().SetPlay();
										}
								}
								else if(eventObject.target.IsValue(DESmanagerNames.trigger))
								{
										stoveFire.SetFire(true);
								}	
								else if(eventObject.target.IsValue(DESmanagerNames.pause) || eventObject.target.IsValue(DESmanagerNames.reset))
								{
										GetInvoke().SetPause();
								}
						}
				}

				// On Delay
				private void OnDelay(DESevent eventObject)
				{
						// With maxCount 20 and 20 children, the step spawns nothing until
						// particles destroy themselves.
						if(this.transform.childCount < maxCount)
						{
								int indice								= UnityEngine.Random.Range(0,prefab.Length);
								GameObject go							= Instantiate(prefab[indice], new Vector3(0f,0f,0f), Quaternion.identity);
								go.transform.parent				= this.transform;
								// Set after parenting, so each particle starts at the fire's
								// origin in local space.
								go.transform.localPosition= Vector3.zero;
						}
				}
		}
}
