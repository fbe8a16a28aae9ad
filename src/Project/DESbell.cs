/*
 * Swings a bell and nudges its pitch each time its status turns to play, but it sets itself up
 * only while DEShouse.xmas is true.
 */
using UnityEngine;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project
{
	public class DESbell : DESxmasPlay 
	{
		protected Rigidbody2D 	rigidBody;

		public float 			randomPitch;



		protected override void Init()
		{
			// When the flag is false, neither base.Init nor the subscription runs, so rigidBody
			// stays null and OnStatus is never called.
			if(DEShouse.xmas)
			{
				base.Init();

				GetStatus().OnStatusEvent += OnStatus;
				rigidBody = GetTrans("bellCorpus").GetComponent<Rigidbody2D>();

			}
		}


		void OnStatus(DESevent eventObject)
		{
			if(GetStatus().IsValue(DESxmasPlayStatus.play))
			{
				// The pitch is randomPitch moved up or down by at most 0.05. For example, a
				// randomPitch of 1.0 gives a value from 0.95 to 1.05.
				GetComponent<AudioSource>().pitch = randomPitch + (Random.Range(-1.0f, 1.0f) > 0 ? 1 : -1) * Random.Range(0.0f, 0.05f);

				// Torque of 100 to 180 is added in the direction the bell already spins, with zero
				// counted as positive, so each hit builds the swing instead of braking it.
				int direction = rigidBody.angularVelocity < 0 ? -1 : 1;
				rigidBody.AddTorque(Random.Range(100.0f, 180.0f) * direction);
			}
		}
	}

}
