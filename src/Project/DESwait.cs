/*
 * Shows the preload hourglass as a singleton. It positions itself per scene index and cycles its
 * sprites on a repeating 0.2 s invoke. It can instead show a license badge whose touch opens a
 * store page. SetPlay places and starts the animation, SetStop pauses and hides it, and SetBadge
 * takes over the display when DESlicense reports IsGooglePlay.
 */
using UnityEngine;
using System;
using landaRia.Utilities;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Base;
using landaRia.Utilities.Manager;
using landaRia.System.Base;
using landaRia.System.Client;

namespace landaRia.Project
{
	namespace Preload
	{
		
		public class DESwait : DESinter
		{

		// VARIABLES

			private static DESwait 				waitSingleton;
			
			private int 						delayCount;

			private Array 						spriteList;

			private Transform 					hourGlass;
			
			private GameObject					licenseBadge;
			
			private bool						licenseProblem;
				
		// INITIALIZATION

			public DESwait()
			{
				
			}

			public static DESwait Instance
			{
				get
				{
					return waitSingleton;
				}
			}

			protected override void Awake()
			{
				// A second instance throws before base.Awake, so only the first one registers.
				if( Instance != null )
				{
					throw new Exception( "DESwait is not allowed to have multiple Instances." );
				}
				else
				{
					waitSingleton = this;
				}

				base.Awake();
			}
			
			protected override void Init()
			{
				GetSprite().SetEnum<DESwaitSprites>().SetHide();

				// Repeating 0.2 s tick that drives the sprite cycling in OnDelay; it is started by
				// SetPlay.
				GetInvoke().SetDelay( 0.2f ).SetRepeat().OnDelayEvent += OnDelay;

				// Enum values of DESwaitSprites in order, indexed by delayCount.
				spriteList = Enum.GetValues( typeof( DESwaitSprites ) );

				hourGlass = GetTrans( "scale" );
				
				licenseBadge = GetGame( "badge" );
				
				if( licenseBadge != null ) licenseBadge.SetActive( false );
			}

			public void SetPlay( int sceneIndex, bool isLoaded )
			{
				float offsetShelf = 0.0f;
				
				if( sceneIndex == 4 )
				{
					offsetShelf = -0.1f;
				}
				
				// Scenes are stacked downward 8.68 units apart: index 1 sits at y 0, index 3 at
				// -17.36, and index 4 at -26.04 - 0.1 = -26.14.
				transform.PositionY( ( -1.0f * ( ( sceneIndex - 1 ) * 8.68f ) ) + offsetShelf );
				
				float offsetLeft = 0.0f;

				if( sceneIndex == 2 )
				{
					offsetLeft = -0.1f;
				}
				else if( sceneIndex == 3 )
				{
					offsetLeft = 0.35f;
				}
				else if( sceneIndex == 4 )
				{
					offsetLeft = 0.35f;
				}
				
				transform.PositionX( offsetLeft );

				if( isLoaded )
				{
					// Loaded scenes shrink the hourglass to 0.7 and apply a per-scene Move offset;
					// unloaded scenes use full scale and one shared offset.
					hourGlass.localScale = new Vector3( 0.7f, 0.7f, 0 );
					
					if( sceneIndex == 1 )
					{
						hourGlass.Move( new Vector3( -0.84f, -0.432f, 0.0f ) );
					}
					else if( sceneIndex== 2 )
					{
						hourGlass.Move( new Vector3( 0.05f, -0.53f, 0.0f ) );
					}
					else if( sceneIndex == 3 )
					{
						hourGlass.Move( new Vector3( -0.95f, -0.4f, 0.0f ) );
					}
					else if( sceneIndex == 4 )
					{
						hourGlass.Move( new Vector3( -0.34f, 1.2f, 0.0f ) );
					}
				}
				else
				{
					hourGlass.localScale = Vector3.one;
					
					hourGlass.Move( new Vector3( -0.38f, -3.09f, 0.0f ) );
				}

				// OnDelay increments before reading, so the first tick shows sprite 0.
				delayCount = -1;						// ! correct startup

				GetInvoke().SetStart();
			}
			
			public void SetBadge( int sceneIndex )
			{
				if( DESlicense.Instance.IsGooglePlay() == false ) return;

				// An index of -1 hides the badge; any other index shows it in place of the
				// hourglass sprites.
				if( sceneIndex == -1 )
				{
					licenseBadge.SetActive( false );
				}
				else
				{
					// licenseProblem makes the touch registration happen only on the first badge
					// showing.
					if( licenseProblem == false )
					{		
						DESinput.Instance.SetFind( transform, "touch", OnTouch, DESinputEvents.OnTouch );
				
						licenseProblem = true;
					}
										
					GetSprite().SetHide();
					
					licenseBadge.SetActive( true );
					
					// Badge rows are 8.78 apart rather than SetPlay's 8.68; for example, index 2
					// gives y -8.78.
					transform.PositionY( ( -1.0f * ( ( sceneIndex - 1 ) * 8.78f ) ) );
					
					float offsetHor = 0.0f;
					
					if( sceneIndex == 3 )
					{
						offsetHor = 0.5f;
					}
					else if( sceneIndex == 4 )
					{
						offsetHor = 0.4f;
					}
					
					transform.PositionX( offsetHor );
					
					// Vertical offset of the crate child, -0.27 unless the scene index overrides
					// it.
					float offsetVer = -0.27f;

					if( sceneIndex == 2 )
					{
						offsetVer = -0.44f;
					}
					else if( sceneIndex == 3 )
					{
						offsetVer = 0.36f;
					}
					else if( sceneIndex == 4 )
					{
						offsetVer = -0.2f;
					}

					GetTrans( "preload_android_crate" ).PositionY( offsetVer );
				}
			}
			
			public void SetStop()
			{
				GetInvoke().SetPause();
		
				GetSprite().SetHide();
			}

		// EVENTS

			private void OnDelay( DESevent eventObject )
			{
				// delayCount alternates 0, 1, 0, 1: at 1 it is reset to -1 before the increment,
				// so only the first two enum values are ever shown.
				if( delayCount == 1 )
				{
					delayCount = -1;
				}
		
				delayCount++;

				global::System.Enum enumValue = spriteList.GetValue( delayCount ) as global::System.Enum;

				GetSprite().SetDisplay( enumValue );
			}
			
		// LICENSECHECK
			
			private void OnTouch( DESevent eventObject )
			{
				// The badge touch opens the store page only under the same IsGooglePlay condition
				// that shows the badge.
				if( DESlicense.Instance.IsGooglePlay() == false ) return;
				
				Application.OpenURL( "market://details?id=com.example.app" );
			}
			
		}
		
	}
}
