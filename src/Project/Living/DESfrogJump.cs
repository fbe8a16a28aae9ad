/*
 * Moves the frog's Rigidbody2D for a jump and brings it back to its start pose afterwards. Init
 * caches the start position. A jump status switches the body to dynamic and applies an upward
 * force: a random sideways part and a spin are added for normal jumps only. The next collision
 * after a short guard delay sets the status back to idle, which makes the body static again and
 * restores the cached position.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Living
{
	public class DESfrogJump : DESfigureAnim
	{
		private Rigidbody2D frogRigid;

		/// <summary>
		/// Sideways force of the last normal jump. High jumps leave it unchanged, so GetDistance
		/// then reports the previous normal jump.
		/// </summary>
		private Vector3 frogHorizontal;

		#region
		/* PUBLIC */

		public DESfrogJump()
		{

		}

		protected override void Init()
		{
			// get status

			GetStatus().OnStatusEvent += OnStatus;

			// set cache

			DEScache.Position(DEScacheType.save, transform);

			// get rigidbody

			frogRigid = GetComponent <Rigidbody2D>();

			// set invoke

			GetInvoke().SetDelay(0.1f);
		}

		public float GetDistance()
		{
			return frogHorizontal.x;
		}

		#endregion
		/* PRIVATE */

		private void OnStatus(DESevent eventObject)
		{
			DESfrogStatus value = GetStatus().GetValue <DESfrogStatus>();

			if (GetStatus().IsValue(DESfrogStatus.idle))
			{
				// set position

				frogRigid.bodyType = RigidbodyType2D.Static;
				// Clears the spin added by AddTorque before the cached position is put back.
				frogRigid.rotation = 0;
				DEScache.Position(DEScacheType.restore, transform);
			}
			else
			{
				// set invoke

				GetInvoke().SetStart();

				// set force

				frogRigid.bodyType = RigidbodyType2D.Dynamic;

				Vector3 forceVector = Vector3.zero;

				if (value == DESfrogStatus.high)
				{
					forceVector = Vector3.up * Random.Range(900f, 1800f);
				}
				else if (value == DESfrogStatus.normal)
				{
					bool left = Random.value <= 0.5f;
					// Example: a right jump of 90 gives a horizontal force of (90, 0, 0), and the
					// torque sign is negative for right jumps.
					frogHorizontal = (left? Vector3.left : Vector3.right) * Random.Range(20f, 180f);
					forceVector = Vector3.up * Random.Range(450f, 1050f) + frogHorizontal;
					frogRigid.AddTorque((left? 1 : -1) * Random.Range(0f, 22f));
				}

				frogRigid.AddForce(forceVector);
			}
		}

		// EVENTS

		private void OnCollisionEnter2D()
		{
			// A collision ends the jump only after the guard delay, and only once, because the
			// status is then idle.
			if (!GetStatus().IsValue(DESfrogStatus.idle) && !GetInvoke().IsRunning())
			{
				GetStatus().SetValue(DESfrogStatus.idle);
			}
		}
	}
}
