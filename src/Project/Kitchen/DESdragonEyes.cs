/*
 * Switches a dragon's eye sprite between closed and open frames according to the dragon's status.
 * Init builds two timed invoke sequences keyed by status: an idle blink and a fixed fire sequence.
 * OnStatus starts the sequence for the current status and pauses the other, and OnShow and OnHide
 * start or pause them with the figure's visibility. Every step reaches OnDelay, which shows the
 * step's frame and may mirror the open eye. The open-eye scale is saved in Init and restored on
 * fire and on hide.
 */
using UnityEngine;
using System;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{		
		public class DESdragonEyes : DESfigureAnim
		{
				// Sprites
				private enum DESdragonEyesSprites { closed, open }

				/// <summary>
				/// Transform found as "open"; its X scale is flipped in OnDelay and reset from the
				/// cache saved in Init.
				/// </summary>
				private Transform eyeOpen;

				// Inicializar
				protected override void Init	()
				{
						GetStatus().OnStatusEvent				+= OnStatus;
						GetSprite().SetEnum<DESdragonEyesSprites>();
						GetFigure().OnShowEvent					+= OnShow;
						GetFigure().OnHideEvent					+= OnHide;
						// Idle blink: after a random wait between 2 and 5 the eyes close, then
						// 0.25 later open again.
						GetInvoke(DESdragonStatus.idle)	.SetQueue(							 -1)
																							.SetRandom(2f, 5f,	DESdragonEyesSprites.closed)
																							.SetDelay(0.25f,		DESdragonEyesSprites.open)
																							.OnDelayEvent		+= OnDelay;
						// Delays add up to 0+0.3+0.9+0.7+0.9+0.2 = 3.0, and the last step leaves
						// the eyes open.
						GetInvoke(DESdragonStatus.fire)	.SetQueue(							 +1)
																							.SetDelay(0.00f,		DESdragonEyesSprites.closed)
																							.SetDelay(0.30f,		DESdragonEyesSprites.open)
																							.SetDelay(0.90f,		DESdragonEyesSprites.closed)
																							.SetDelay(0.70f,		DESdragonEyesSprites.open)
																							.SetDelay(0.90f,		DESdragonEyesSprites.closed)
																							.SetDelay(0.20f,		DESdragonEyesSprites.open)
																							.OnDelayEvent		+= OnDelay;
						eyeOpen	= GetTrans("open");
						// Saved before any mirroring, so each restore returns the unmirrored
						// scale.
						DEScache.Scale(DEScacheType.save, eyeOpen);
				}

				// Status
				private void OnStatus(DESevent eventObject)
				{
						switch(GetStatus().GetValue<DESdragonStatus>())
						{
								case DESdragonStatus.idle:
										// Only one sequence runs at a time, so the two never fight
										// over the frame.
										GetInvoke(DESdragonStatus.idle).SetStart();
										GetInvoke(DESdragonStatus.fire).SetPause();
										break;
								case DESdragonStatus.fire:
										GetInvoke(DESdragonStatus.idle).SetPause();
										GetInvoke(DESdragonStatus.fire).SetStart();
										// Undoes any mirroring left by an idle blink before the
										// fire sequence plays.
										DEScache.Scale(DEScacheType.restore, eyeOpen);
										break;
						}
				}

				// OnShow
				private void OnShow(DESevent eventObject)
				{
						// Only the idle blink resumes on show; the fire sequence waits for a
						// status change.
						GetInvoke(DESdragonStatus.idle)	.SetTrigger(DESdragonEyesSprites.open).SetStart();
				}

				// OnHide
				private void OnHide(DESevent eventObject)
				{
						GetInvoke(DESdragonStatus.idle)	.SetTrigger(DESdragonEyesSprites.closed).SetPause();
						GetInvoke(DESdragonStatus.fire)	.SetPause();
						DEScache.Scale(DEScacheType.restore, eyeOpen);
				}

				// OnDelay
				private void OnDelay(DESevent<DESinvoke> eventObject)
				{
						// The step's enum value selects the sprite frame.
						GetSprite().SetDisplay(eventObject.target.GetValue());
						if(eventObject.target.IsName(DESdragonStatus.idle) && eventObject.target.IsValue(DESdragonEyesSprites.open))
						{
								// Random.value of 0.35 or less gives scale X 1, otherwise -1, so
								// about 35% of idle openings face one way and 65% are mirrored.
								DEStransform.ScaleX(eyeOpen, ( UnityEngine.Random.value <= 0.35f ) ? 1f : -1f);
						}
				}
		}
}
