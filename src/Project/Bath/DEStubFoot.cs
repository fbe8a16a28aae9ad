/*
 * Bounces a tub foot in time with the audio. In step01 and step02 it plays the matching track.
 * Each audio value at or above thresholdJump while the foot is grounded pushes the parent body up
 * and spins it, using force and torque drawn on entering the step. Ground contact comes from
 * trigger enter and exit on objects tagged ground. A coroutine resets the foot to its saved
 * rotation each step and tilts it randomly while airborne.
 */
using System;
using System.Collections;
using landaRia.Project.Bath;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DEStubFoot : DESfigureAnim
	{
		// Private Variables

		[SerializeField] [Range(0, 1)] private float thresholdJump;
		[SerializeField] [Range(0, 0.1f)] private float thresholdRotation;

		private Transform tubFoot;
		/// <summary>
		/// This starts true so a jump can fire before any trigger event.
		/// </summary>
		private bool isGrounded = true;

        private Rigidbody2D rigidCorpus;

	    private int direction;
	    private float factorForce;
	    private float factorTorque;
	    private float pluginValue;


		// Protected Methods

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
		    GetCoroutine().SetYield(Update());
		    GetAudio().GetPlugin().OnValueEvent += OnValue;

		    tubFoot = GetTrans("tub_foot");
		    // The saved rotation is the base for Update and for the reset in idle and show.
		    DEScache.Rotation(DEScacheType.save, tubFoot);
		    rigidCorpus = GetParent<DEStubCorpus>().GetComponent<Rigidbody2D>();
		    // The object named "+ tub_left" gets -1 and any other gets +1, which flips the torque
		    // and the tilt. For example, torque 350 becomes -350 on the left foot.
		    direction = (name == "+ tub_left") ? -1 : 1;
		}


		// Private Methods

		private void OnStatus(DESevent eventObject)
		{
			DEStubStatus tubStatus = GetStatus().GetValue<DEStubStatus>();

			if (tubStatus == DEStubStatus.idle || tubStatus == DEStubStatus.show)
			{
				GetAudio().SetStop();
			    GetCoroutine().SetPause();
			    DEScache.Rotation(DEScacheType.restore, tubFoot);
			}
			else
			{
			    if (tubStatus == DEStubStatus.step01)
			    {
			        // Step01 draws force from 350 to 550 and torque from 300 to 400, and starts
			        // the coroutine. Step02 draws higher ranges and leaves the coroutine running.
			        factorForce = UnityEngine.Random.Range(350f, 550f);
			        factorTorque = UnityEngine.Random.Range(300f, 400f);
			        GetCoroutine().SetPlay();
			    }
                else if (tubStatus == DEStubStatus.step02)
			    {
			        factorForce = UnityEngine.Random.Range(550f, 650f);
			        factorTorque = UnityEngine.Random.Range(400f, 500f);
			    }

			    GetAudio().SetTrack(tubStatus).SetPlay();
			}
		}

	    private void OnValue(DESevent eventObject)
	    {
	        pluginValue = GetAudio().GetValue();

	        if (pluginValue >= thresholdJump && isGrounded)
	        {
	            rigidCorpus.AddForce(Vector3.up * factorForce);
	            rigidCorpus.AddTorque(factorTorque * direction);
	        }
	    }

        private void OnTriggerEnter2D(Collider2D other)
		{
			if (other.gameObject.CompareTag("ground"))
			{
			    isGrounded = true;
			}
		}


		private void OnTriggerExit2D(Collider2D other)
		{
			if (other.gameObject.CompareTag("ground"))
			{
			    isGrounded = false;
			}
		}

	    private IEnumerable Update()
	    {
	        while (true)
	        {
                Vector3 newRotation = DEScache.Rotation(DEScacheType.data, tubFoot);

				if (!isGrounded)
				{
	                // Adds 5 to 15 to the saved z, then mirrors by direction. A saved z of 10 plus
	                // 7 gives -17 on the right foot and 17 on the left.
	                newRotation.z = (newRotation.z + UnityEngine.Random.Range(5f, 15f)) * direction * -1;
				}

				tubFoot.localEulerAngles = newRotation;

	            yield return null;
	        }
	    }

	}
}
