/*
 * Animates Unity objects over time through iterator methods. Each method returns an IEnumerable
 * that does one step per frame and yields null after it, so a caller must advance it once per
 * frame, for example from a coroutine runner. No code runs until the first MoveNext, so start
 * values are captured when enumeration begins, not when the method is called. Most routines
 * replace a non-positive duration with one second and add Time.deltaTime / duration to a fraction
 * each frame. They keep stepping while that fraction is at most 1. Eased routines blend from the
 * captured start toward the target by DESeasing.Norm of that fraction.
 */
using System.Collections;

using UnityEngine;

namespace landaRia.Utilities.Core
{
	public static class DESroutine
	{
		public static IEnumerable Position(DESeasingMethod easingMethod, Transform transTarget, Vector3 targetPosition, float routineDuration = 1f)
		{
			if (routineDuration <= 0)
			{
				routineDuration = 1;
			}

			var routineFraction = 0f;
			var startPosition = transTarget.localPosition;
			// At 60 fps with a 0.5 s duration each step adds about 0.033, so the loop runs about
			// 30 frames, and the last step sees a fraction slightly above 1.
			while (routineFraction <= 1)
			{
				routineFraction += Time.deltaTime / routineDuration;
				transTarget.localPosition = startPosition + ((targetPosition - startPosition) * DESeasing.Norm(easingMethod, routineFraction));
				yield return null;
			}
		}

		public static IEnumerable Euler(DESeasingMethod easingMethod, Transform transTarget, Vector3 targetAngles, float routineDuration = 1f)
		{
			// Unity's Vector3 equality is approximate, so angles within a tiny tolerance of the
			// target also skip the animation.
			if (transTarget.localEulerAngles == targetAngles)
			{
				yield break;
			}

			var routineFraction = 0f;
			if (routineDuration <= 0)
			{
				routineDuration = 1;
			}

			var startAngles = transTarget.localEulerAngles;

			// Unwraps the start angle so the turn takes the short way. For a start of 10 and a
			// target of 200, the start becomes 370, so the turn is -170 degrees instead of +190;
			// for a start of 350 and a target of 10, it becomes -10, so the turn is +20.
			if (targetAngles.z - startAngles.z > 180)
			{
				startAngles.z += 360;
			}
			else if (startAngles.z - targetAngles.z > 180)
			{
				startAngles.z -= 360;
			}

			while (routineFraction <= 1)
			{
				routineFraction += Time.deltaTime / routineDuration;
				transTarget.localEulerAngles = startAngles + ((targetAngles - startAngles) * DESeasing.Norm(easingMethod, routineFraction));
				yield return null;
			}
		}

		public static IEnumerable Swing(DESroutineType routineType, Transform transTarget, float maxAngle, float moveSpeed, float routineDuration = 1f, bool resetAfterwards = false)
		{
			// Only Repeat and Duration do anything. Repeat never leaves the loop below, so it runs
			// until the caller stops enumerating it, and its reset step is never reached.
			if (routineType != DESroutineType.Repeat && routineType != DESroutineType.Duration)
			{
				yield break;
			}

			var routineFraction = 0f;
			if (routineDuration <= 0)
			{
				routineDuration = 1;
			}

			// The phase comes from elapsed Time.time, so it does not depend on frame rate. With
			// maxAngle 10 and moveSpeed π, the z angle is start + 10 at 0.5 s and back at start at
			// 1 s.
			var startTime = Time.time;
			var startAngles = transTarget.localEulerAngles;
			while (routineType == DESroutineType.Repeat || routineFraction <= 1f)
			{
				routineFraction += Time.deltaTime / routineDuration;
				transTarget.localEulerAngles = startAngles + new Vector3(0f, 0f, maxAngle * Mathf.Sin(moveSpeed * (Time.time - startTime)));
				yield return null;
			}

			if (resetAfterwards)
			{
				transTarget.localEulerAngles = startAngles;
			}
		}
		/// <summary>
		/// Repeat - This function always repeats until stopped.
		/// Duration - This function repeats until the alloted time has passed.
		/// In - This function will shake from center until the alloted time has passed.
		/// Out - This function will V in from center until the alloted time has passed.
		/// </summary>
		public static IEnumerable Shake(DESroutineType routineType, Transform transTarget, float maxDistance, float moveDuration, float routineDuration = 1, bool resetAfterwards = false)
		{
			var routineFraction = 0f;
			if (routineDuration <= 0)
			{
				routineDuration = 1;
			}

			if (moveDuration <= 0)
			{
				moveDuration = 1;
			}

			// Each hop picks a random point within maxDistance of the captured center on the XY
			// plane, since insideUnitCircle has no z. It then slides there over moveDuration
			// seconds.
			if (routineType == DESroutineType.Repeat || routineType == DESroutineType.Duration)
			{
				// The center is captured once, so the random hops stay around the original spot
				// instead of drifting from hop to hop.
				var centerPosition = transTarget.localPosition;
				while (routineType == DESroutineType.Repeat || routineFraction <= 1f)
				{
					routineFraction += Time.deltaTime / routineDuration;
					var startPosition = transTarget.localPosition;
					Vector3 targetPosition = Random.insideUnitCircle * maxDistance;
					targetPosition += centerPosition;

					var moveFraction = 0f;
					while (moveFraction <= 1f)
					{
						moveFraction += Time.deltaTime / moveDuration;
						transTarget.localPosition = Vector3.Lerp(startPosition, targetPosition, moveFraction);
						yield return null;
					}

					// Besides the one frame's share added at the start of each hop, a hop also
					// uses moveDuration / routineDuration of the fraction. With 0.1 and 1, that is
					// 0.1 per hop.
					routineFraction += moveDuration / routineDuration;
				}

				if (resetAfterwards)
				{
					transTarget.localPosition = centerPosition;
				}
			}
			else
			{
				if (routineType == DESroutineType.In || routineType == DESroutineType.Out)
				{
					while (routineFraction <= 1f)
					{
						routineFraction += Time.deltaTime / routineDuration;
						// In widens the shake radius from 0 toward maxDistance, and Out narrows
						// it. For Out at fraction 0.3 the radius is 0.7 × maxDistance. Targets lie
						// around the local origin, not a captured center.
						var routineConvert = routineType == DESroutineType.In ? routineFraction : (1 - routineFraction);
						Vector3 targetPosition = Random.insideUnitCircle * maxDistance * routineConvert;
						var startPosition = transTarget.localPosition;

						var moveFraction = 0f;
						// Vector3.Lerp clamps its factor at 1, so once moveFraction reaches 1 the
						// position equals the target and the hop ends.
						while (transTarget.localPosition != targetPosition)
						{
							moveFraction += Time.deltaTime / moveDuration;
							transTarget.localPosition = Vector3.Lerp(startPosition, targetPosition, moveFraction);
							yield return null;
						}

						routineFraction += moveDuration / routineDuration;
					}
				}
			}
		}

		public static IEnumerable Force(DESroutineType routineType, Rigidbody2D forceTarget, Vector3 forceDirection, float routineDuration = 1f)
		{
			if (routineType != DESroutineType.Duration)
			{
				yield break;
			}

			var routineFraction = 0f;
			if (routineDuration <= 0)
			{
				routineDuration = 1;
			}

			while (routineFraction <= 1f)
			{
				routineFraction += Time.deltaTime / routineDuration;
				// The force is applied once per frame with the default force mode, so the total
				// push grows with the frame count.
				forceTarget.AddForce(forceDirection);
				yield return null;
			}
		}

		public static IEnumerable Fade(DESroutineType routineType, tk2dSprite rendererTarget, float routineDuration = 1f, DESeasingMethod easingMethod = null)
		{
			if (routineType != DESroutineType.In && routineType != DESroutineType.Out)
			{
				yield break;
			}

			if (easingMethod == null)
			{
				easingMethod = DESeasing.Linear;
			}

			var routineFraction = 0f;
			if (routineDuration <= 0)
			{
				routineDuration = 1;
			}

			var componentSprite = rendererTarget.GetComponent<MeshRenderer>();
			// A hidden renderer is first set to alpha 0 and then shown. This makes a fade begin
			// from invisible, and it lets a sprite hidden by an earlier Out fade back in.
			if (!componentSprite.enabled)
			{
				rendererTarget.color = new Color(rendererTarget.color.r, rendererTarget.color.g, rendererTarget.color.b, 0f);
				componentSprite.enabled = true;
			}

			var startColor = rendererTarget.color;
			var startValue = startColor.a;
			var endValue = routineType != DESroutineType.Out ? 1f : 0f;
			while (routineFraction <= 1)
			{
				routineFraction += Time.deltaTime / routineDuration;
				var targetAlpha = startValue + ((endValue - startValue) * DESeasing.Norm(easingMethod, routineFraction));
				rendererTarget.color = new Color(rendererTarget.color.r, rendererTarget.color.g, rendererTarget.color.b, targetAlpha);
				yield return null;
			}

			// Out disables the renderer at the end, which sends the next Fade through the
			// hidden-renderer branch above.
			if (routineType == DESroutineType.Out)
			{
				componentSprite.enabled = false;
			}
		}

		public static IEnumerable Fade(DESroutineType routineType, AudioSource audioSource, float routineDuration = 1f, float fadeTarget = -1)
		{
			if (routineType != DESroutineType.In && routineType != DESroutineType.Out)
			{
				yield break;
			}

			var routineFraction = 0f;
			if (routineDuration <= 0)
			{
				routineDuration = 1;
			}

			var startValue = audioSource.volume;
			// -1 means no explicit target: Out then goes to 0 and In to 1. Any other value is the
			// end volume for either direction. For example, Out from 1 with fadeTarget 0.3 lowers
			// the volume to 0.3 and then stops the source.
			var endValue = fadeTarget != -1f ? fadeTarget : (routineType == DESroutineType.Out ? 0f : 1f);
			// The fade ends early if the source stops playing, leaving the volume wherever it had
			// reached.
			while (audioSource.isPlaying && routineFraction <= 1)
			{
				routineFraction += Time.deltaTime / routineDuration;
				audioSource.volume = startValue + ((endValue - startValue) * DESeasing.Norm(DESeasing.Linear, routineFraction));
				yield return null;
			}

			if (routineType == DESroutineType.Out)
			{
				audioSource.Stop();
			}
		}
	}
}
