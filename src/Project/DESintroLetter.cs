/*
 * Gives a letter body a collision sound: on a 2D collision while its AudioSource is idle, it takes
 * a random clip from the parent DESintroAll and plays it at a random pitch between 0.7 and 1.0.
 */
using UnityEngine;
using landaRia.Utilities;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Base;
using landaRia.Utilities.Manager;
using landaRia.System.Base;
using landaRia.System.Client;
using landaRia.System.Frame;
using landaRia.Project;

namespace landaRia.Project
{
	namespace Preload
	{
		
		public class DESintroLetter : DESfigureAnim
		{
					
			private AudioSource					audioSource;

		// INITIALIZATION
			
			public DESintroLetter()
			{
				
			}

			protected override void Init()
			{
				audioSource = GetComponent<AudioSource>();
			}

		// EVENTS

			private void OnCollisionEnter2D( Collision2D collisionObject )
			{
				// Skipped while a sound is playing, so rapid contacts do not cut it off and
				// restart it.
				if( audioSource.isPlaying == false )
				{
					audioSource.clip = GetParent<DESintroAll>().GetClip();
					audioSource.pitch = Random.Range( 0.7f, 1.0f );
					audioSource.Play();
				}
			}

		}
		
	}
}
