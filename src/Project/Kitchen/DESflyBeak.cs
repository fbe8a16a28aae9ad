/*
 * Plays the fly's beak squash and fluid sequence each time status becomes play. A tween with three
 * timelines scales and rotates the beak corpus and scales the tip. An invoke queue fades out fluid
 * sprites C, B and A in turn, then fades in and out a front fluid sprite. After a final valueless
 * delay it sets status back to idle. The idle case fades the main sprites back in and hides the
 * front one. Hiding pauses the tween, resets alpha and restores the scales and rotation cached in
 * Init.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
		public class DESflyBeak: DESfigureAnim
		{
				// Sprite
				private enum DESflySprites { fly_fluidA, fly_fluidB, fly_fluidC }
				// Sprite Front
				private enum DESflySpritesFront { fly_fluidFront }

				// Initialize
				protected override void Init()
				{
						GetStatus().OnStatusEvent				+= OnStatus;
						GetFigure().OnHideEvent					+= OnHide;
						// Main fluid sprites start visible; OnDelay fades them out one by one.
						GetSprite().SetEnum<DESflySprites>().SetShow();

						// Front
						GetSprite(DESflySpritesFront.fly_fluidFront).SetEnum<DESflySpritesFront>().SetHide();
						//Fly
						GetParent<DESfly>().GetSprite()			.SetConflict(GetSprite()).SetConflict(GetSprite(DESflySpritesFront.fly_fluidFront));

						// Three timelines: corpus scale (squash, bounce, shrink to 0.5), corpus
						// rotation (-3 then 5), and tip scale (pulse, then 0.7).
						GetTween().SetTime()
											.SetTrans("fly_beakCorpus")		.SetProp(0.4f,0.1f).SetEase(DESeasing.BackIn)			.SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one))
																																			.SetProp(0.4f,0.1f).SetRepeat(6).SetLoop(0).SetEase(DESeasing.BounceInOut).SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one * 0.95f, Vector3.one))
																																			.SetProp(0.5f).SetEase(DESeasing.BackOut).SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one * 0.5f))
																																			.SetTime().SetTrans("fly_beakCorpus").SetProp(0.4f,0.1f).SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -3f)).SetProp(0.5f,3f).SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 5f))
																																			.SetTime().SetTrans("fly_beakTip")		.SetProp(0.4f,0.1f).SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one))	.SetProp(0.6f,0.1f).SetRepeat(4).SetLoop(0).SetEase(DESeasing.QuadOut).SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one * 0.8f, Vector3.one))
																																			.SetProp(0.5f,0.2f).SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one * 0.7f));

						// Steps fire at cumulative 0.6 (C), 1.3 (B), 2.0 (A), 2.7 (front) and 3.4
						// (no value). The last step falls into OnDelay's else branch.
						GetInvoke().SetQueue(1).SetDelay(0.6f,DESflySprites.fly_fluidC).SetDelay(0.7f,DESflySprites.fly_fluidB).SetDelay(0.7f,DESflySprites.fly_fluidA).SetDelay(0.7f,DESflySpritesFront.fly_fluidFront).SetDelay(0.7f).OnDelayEvent += OnDelay;

						DEScache.Scale(DEScacheType.save,		GetTrans("fly_beakTip"));
						DEScache.Scale(DEScacheType.save,		GetTrans("fly_beakCorpus"));
						// Cached before the tween changes anything, so OnHide can restore the
						// original pose.
						DEScache.Rotation(DEScacheType.save,GetTrans("fly_beakCorpus"));
				}

				private void OnStatus(DESevent eventObject)
				{
						switch(GetStatus().GetValue<DESflyStatus>())
						{
								case DESflyStatus.idle:

										// Brings back the fluid sprites that OnDelay faded out.
										GetSprite()	.SetFadeIn(1f);
										GetSprite(DESflySpritesFront.fly_fluidFront).SetHide();
										// Only the invoke pauses here; the tween is paused only on
										// hide.
										GetInvoke()	.SetPause();

										break;
								case DESflyStatus.play:

										GetTween()	.SetStart();
										GetInvoke()	.SetStart();

										break;
						}
				}
				private void OnHide(DESevent eventObject)
				{
						GetTween()	.SetPause();
						GetSprite()	.SetAlpha(1f);

						DEScache.Scale(DEScacheType.restore, GetTrans("fly_beakTip"));
						DEScache.Scale(DEScacheType.restore, GetTrans("fly_beakCorpus"));
						DEScache.Rotation(DEScacheType.restore, GetTrans("fly_beakCorpus"));
				}

				private void OnDelay(DESevent<landaRia.Utilities.Manager.DESinvoke> eventObject)
				{
						if(eventObject.target.IsValue(DESflySprites.fly_fluidC))
						{
								GetSprite()				.SetFadeOut(0.6f,DESflySprites.fly_fluidC);
								// The front sprite appears as the first back sprite fades.
								GetSprite(DESflySpritesFront.fly_fluidFront).SetFadeIn(0.3f);
						}
						else if(eventObject.target.IsValue(DESflySprites.fly_fluidB))
						{
								GetSprite()				.SetFadeOut(0.6f,DESflySprites.fly_fluidB);
						}
						else if(eventObject.target.IsValue(DESflySprites.fly_fluidA))
						{
								GetSprite()				.SetFadeOut(0.6f,DESflySprites.fly_fluidA);
						}
						else if(eventObject.target.IsValue(DESflySpritesFront.fly_fluidFront))
						{
								GetSprite(DESflySpritesFront.fly_fluidFront).SetFadeOut(0.4f);
						}
						else
						{
								// The valueless final delay ends the cycle; the idle case of
								// OnStatus then resets the sprites.
								GetStatus().SetValue(DESflyStatus.idle);
						}
				}
		}
}
