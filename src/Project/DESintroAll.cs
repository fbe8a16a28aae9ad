/*
 * Plays the intro animation on play status. The first play runs the mecanim state from its start.
 * Later plays jump to normalized time 0.92 and make every child rigidbody except the hanger
 * dynamic so it falls. Hide jumps to the same point and freezes those bodies as static. The other
 * handlers play audio tracks, show the writing sprite, release the bodies or show the cursor
 * object.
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
		
		public class DESintroAll : DESfigureAnim
		{

			private enum DESintroSprites
			{
				writing				= 0
			}

		// VARIABLES

			public AudioClip[]					clipList;
			
			private Rigidbody2D[]				rigidList;

			private bool						animPlayed;
		
			/// <summary>
			/// Normalized animation time used to skip to the end pose on replays and on hide.
			/// </summary>
			private float						normStart			= 0.92f;
			
			public GameObject					TVOSCursor;
			
		// INITIALIZATION

			public DESintroAll()
			{
				
			}
			
			protected override void Init()
			{
				GetStatus().OnStatusEvent += OnStatus;

				GetFigure().OnHideEvent += OnHide;

				GetSprite().SetEnum<DESintroAll.DESintroSprites>().SetHide();

				// Collected once in Init and reused to toggle every non-hanger body between
				// dynamic and static.
				rigidList = GetComponentsInChildren<Rigidbody2D>();

				// The cursor stays hidden until OnCursor shows it.
				if( TVOSCursor != null ) TVOSCursor.SetActive( false );
			}

			public AudioClip GetClip()
			{
				// Integer Random.Range excludes 4, so indexes 0–3 are picked, and clipList needs
				// at least four entries.
				return clipList[ Random.Range( 0, 4 ) ];
			}

		// EVENTS

			private void OnStatus( DESevent eventObject )
			{
				if( GetStatus().IsValue( DESintroStatus.play ) )
				{
					// Only the very first play runs the full animation; animPlayed is never reset
					// here.
					if( animPlayed == false )
					{
						animPlayed = true;

						GetMecanim().SetState( DESstateID.play ).SetPlay();
					}
					else
					{
						GetMecanim().SetState( DESstateID.play ).SetNorm( normStart ).SetPlay();

						foreach( Rigidbody2D rigid in rigidList )
						{
							if( rigid.name != "hanger" )
							{
								rigid.bodyType = RigidbodyType2D.Dynamic;
							}
						}
					}
				}
			}
			
			private void OnFall()
			{
				GetFigure().GetAudio().GetSource().volume = 1.0f;
				
				GetFigure().GetAudio().SetTrack( 0 ).SetPlay();

				GetSprite().SetEnum<DESintroAll.DESintroSprites>().SetDisplay( DESintroAll.DESintroSprites.writing );
			}

			private void OnFlatter()
			{
				foreach( Rigidbody2D rigid in rigidList )
				{
					if( rigid.name != "hanger" )
					{
						rigid.bodyType = RigidbodyType2D.Dynamic;
					}
				}
			}
				
			private void OnGiggle()
			{
				GetFigure().GetAudio().SetTrack( 1 ).SetPlay();
			}
			
			private void OnCursor()
			{
				if( TVOSCursor != null ) TVOSCursor.SetActive( true );
			}
			
			private void OnHide( DESevent eventObject )
			{
				GetMecanim().SetState( DESstateID.play ).SetNorm( normStart ).SetPlay();

				foreach( Rigidbody2D rigid in rigidList )
				{
					if( rigid.name != "hanger" )
					{
						rigid.bodyType = RigidbodyType2D.Static;
					}
				}
			}

		}
		
	}
}
