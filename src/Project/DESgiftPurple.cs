/*
 * When the xmas setting is on, kicks the gift's 2D rigidbody on each play status with a random
 * upward force, a small sideways push and a spin. On hide it stops the body and moves it back to
 * the position recorded in Init.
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
	public class DESgiftPurple : DESfigureAnim
	{

		protected Rigidbody2D				rigidGift;								// cache

		private Vector3						startPos;
	
		public DESgiftPurple()
		{

		}

		protected override void Init()
		{
			if( DEShouse.xmas )
			{
				base.Init();
			
				GetStatus().OnStatusEvent += OnStatus;
			
				GetFigure().OnHideEvent += OnHide;
			
				// The rigidbody and its start position are cached only inside the xmas branch,
				// alongside the subscriptions that use them.
				rigidGift = GetComponent<Rigidbody2D>();
			
				startPos = rigidGift.position;
			}
		}

	// EVENTS

		private void OnStatus( DESevent eventObject )
		{
			if( GetStatus().IsValue( DESxmasPlayStatus.play ) )
			{
				// Integer Random.Range excludes the max, so the -1..1 pick yields -1 or 0; only 0
				// counts as right, -1 as left.
				rigidGift.AddForce( Vector3.up * Random.Range( 120, 300 ) + ( Random.Range( -1, 1 ) >= 0 ? Vector3.right : Vector3.left ) * Random.Range( 0, 15 ) );
				// The torque magnitude is an integer from 2 to 14 (the max is excluded); its sign
				// comes from the same -1/0 pick as the push.
				rigidGift.AddTorque( Random.Range( 2, 15 ) * ( Random.Range( -1, 1 ) >= 0 ? 1 : -1 ) );
			}
		}

		private void OnHide( DESevent eventObject )
		{
			rigidGift.velocity = Vector2.zero;
		
			// MovePosition moves the body on the next physics step rather than teleporting it this
			// frame.
			rigidGift.MovePosition( startPos );
		}

	}
}
