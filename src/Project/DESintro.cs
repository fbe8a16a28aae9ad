/*
 * Controls the preload intro figure. It enters play when DESstart reports ready or when the figure
 * is shown, opening the eyes sprite and starting its coroutine. On hide it closes the eyes and
 * returns the walrus hat body to its saved placement. A touch asks DESsnap to change to another
 * index, with the duration and easing chosen from the index DESstart reports as loaded.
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

namespace landaRia.Project
{
	namespace Preload
	{
		
		public class DESintro : DESfigure
		{

			private Rigidbody2D				walrusHat;
			
			public DESintro()
			{

			}
		
			protected override void Init()
			{
				OnTouchEvent += OnTouch;

				GetStatus().SetEnum<DESintroStatus>().OnStatusEvent += OnStatus;

				GetSprite().SetEnum<DESintroEyes>();

				OnShowEvent += OnShow;
				OnHideEvent += OnHide;

				// The ready subscription exists only if DESstart is present at Init; otherwise
				// play comes only from OnShow.
				if( DESstart.Instance != null )
				{
					DESstart.Instance.OnReadyEvent += OnReady;
				}
				
				walrusHat = GetTrans( "walrus_hat" ).GetComponent<Rigidbody2D>();

				// Saves the hat's placement so OnHide can undo any physics movement it had during
				// play.
				DEScache.Move( DEScacheType.save, walrusHat.transform );

				SetHidden( false );
			}

		// EVENTS

			private void OnReady( DESevent<DESstart> eventObject )
			{
				GetStatus().SetValue( DESintroStatus.play );
			}

			private void OnStatus( DESevent eventObject )
			{
				if( GetStatus().IsValue( DESintroStatus.play ) )
				{
					GetSprite().SetDisplay( DESintroEyes.open );

					GetCoroutine().SetStart();
				}
			}
			
			private void OnTouch( DESevent eventObject )
			{
				if( DESsnap.Instance != null )
				{
					int loadedIndex = DESstart.Instance.GetLoaded();

					// Loaded index 1 changes to index 4 over 6 s, eased by the child DESpath's
					// curve. Any other index changes to index 1 over 2 s with CubicOut; for
					// example, loaded 3 gives SetChange(1, 2.0, CubicOut).
					int changeIndex = loadedIndex != 1 ? 1 : 4;
					
					float changeDuration = loadedIndex != 1 ? 2.0f : 6.0f;
                    landaRia.Utilities.Core.DESeasingMethod changeEase = null;
					
					if( loadedIndex == 1 )
					{
                        changeEase = new DESeasingMethod( GetComponentInChildren<DESpath>().GetEasing );
					}
					else
					{
                        changeEase = DESeasing.CubicOut;
					}
					
					DESsnap.Instance.SetChange( changeIndex, changeDuration, changeEase );
				}
			}

			private void OnShow( DESevent eventObject )
			{
				GetStatus().SetValue( DESintroStatus.play );
				
				GetSprite().SetDisplay( DESintroEyes.open );
			}
			
			private void OnHide( DESevent eventObject )
			{
				GetSprite().SetDisplay( DESintroEyes.closed );
	
				DEScache.Move( DEScacheType.restore, walrusHat.transform );
			}
		}
		
	}
}
