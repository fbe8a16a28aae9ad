/*
 * Runs a touch-triggered balloon flight as a status machine. A touch in idle sets blind, which
 * starts the fly tween state: the blind is animated aside and the corpus is moved along the path.
 * When the blind prop's tween exits, status becomes fly, which starts the per-frame Update
 * coroutine. OnStatus reacts to status changes, OnExit chains tween ends into the next status,
 * OnTime catches the path's fire mark, and two invoke queues feed delayed fire/fly values through
 * OnDelay. The flags flyingBlind and flyingBack and the path progress normValue are shared by
 * these handlers, and SetRestore stops everything on restore and hide.
 */
using UnityEngine;
using System.Collections;
using landaRia.Utilities;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Base;
using landaRia.Utilities.Manager;
using landaRia.System.Base;
using landaRia.System.Client;
using landaRia.System.Frame;
using landaRia.Utilities.Tween;

namespace landaRia.Project
{
	namespace Roof
	{
		public class DESballoon : DESfigure
		{

			private Transform				blindTrans;

			private Transform				balloonCorpus;
			
			private Transform				balloonTrans;

			/// <summary>
			/// Subtracted from the gravity transform every frame in Update, so with zero thrust the
			/// balloon sinks 0.0015 units per frame.
			/// </summary>
			private Vector3					balloonGravity				= new Vector3( 0.0f, 0.0015f, 0.0f );

			/// <summary>
			/// Upward offset added each frame in Update; it grows while status is fire, decays
			/// otherwise, and is reset to zero on idle.
			/// </summary>
			private float					balloonThrust;

			/// <summary>
			/// True until the path tween passes its fire mark in OnTime; while true, a fire status
			/// reverses the flight and a corpus touch uses the back queue.
			/// </summary>
			private bool					flyingBlind;
			
			/// <summary>
			/// Set once the reverse tween starts; it stops later fly statuses from restarting the
			/// coroutine, blocks a second reverse, and switches Update to the slower thrust rate.
			/// </summary>
			private bool					flyingBack;

			/// <summary>
			/// Latest path progress from SetApply, used to start the back tween at the mirrored
			/// point, since back runs the path from 1 to 0.
			/// </summary>
			private float					normValue;
			
			public DESballoon()
			{
				
			}

			protected override void Init()
			{
				OnTouchEvent += OnTouch;

				GetStatus().SetEnum<DESballoonStatus>().OnStatusEvent += OnStatus;

				OnHideEvent += OnHide;
			
				blindTrans	= GetTrans( "blind" );
				
				balloonCorpus = GetTrans( "corpus" );
				
				balloonTrans = GetTrans( "gravity" );
                
				// Saves the blind's start position so OnHide can put it back with a DEScache
				// restore.
				DEScache.Position( DEScacheType.save, blindTrans );
			
				// Builds three tween states. Fly eases the blind out with BackIn and moves the
				// corpus along the path for 25 s, reporting progress to SetApply and raising a
				// fire mark at 6.5 s. Back runs the same path from 1 to 0. Restore slides the
				// blind back with BackOut after a 0.5 s delay.
				GetTween()
					.SetState( DESballoonStatus.fly ).SetProp( DESballoonStatus.blind ).SetTrans( blindTrans ).SetDuration( 1.1f ).SetEase( DESeasing.BackIn )
						.SetListen( DEStweenListen.Target( DEStweenValue.pos, new Vector3( 3.18f, 2.44f, 0.0f ), new Vector3( 4.52f, 1.19f, 0.0f ) ) )
					.SetProp( DESballoonStatus.corpus ).SetTrans( balloonCorpus ).SetDuration( 25 ) 
						.SetListen( DEStweenListen.Path( GetTrans( "# path" ).GetComponent<DESpath>() ) )
						.SetListen( DEStweenListen.Setter( SetApply ) )
						.SetEvent( 6.5f, DESballoonStatus.fire ) 
					.SetState( DESballoonStatus.back ).SetProp( DESballoonStatus.back ).SetTrans( balloonCorpus ).SetDuration( 25f )
						.SetListen( DEStweenListen.Path( GetTrans( "# path" ).GetComponent<DESpath>() ).SetStart().SetValue( 1.0f ).SetTarget().SetValue( 0.0f ) )
					.SetState( DESballoonStatus.restore ).SetProp( DEStweenNames.restore ).SetTrans( blindTrans ).SetDuration( 1.1f ).SetDelay( 0.5f ).SetEase( DESeasing.BackOut )
						.SetListen( DEStweenListen.Target( DEStweenValue.pos, new Vector3( 4.52f, 1.19f, 0.0f ), new Vector3( 3.18f, 2.44f, 0.0f ) ) );

				GetTween().OnTimeEvent += OnTime;
				
				GetTween().OnExitEvent += OnExit;
				
				// Default queue: fire after 0 s, then fly after a random 0.5–1.5 s, each applied
				// as the status by OnDelay. It is started when the balloon sinks below -2.7 or on
				// a corpus touch after the fire mark.
				GetInvoke().SetQueue( 1 ).SetDelay( 0.0f, DESballoonStatus.fire ).SetRandom( 0.5f, 1.5f, DESballoonStatus.fly ).OnDelayEvent += OnDelay;
				
				// Back queue: the same as the default queue but with a fixed 1 s before returning
				// to fly. It is used after the fire mark is passed or on a corpus touch before it.
				GetInvoke( DESballoonStatus.back ).SetQueue( 1 ).SetDelay( 0.0f, DESballoonStatus.fire ).SetDelay( 1.0f, DESballoonStatus.fly ).OnDelayEvent += OnDelay;

				// The coroutine is only registered here; it first runs when status becomes fly.
				GetCoroutine().SetYield( Update() );
			}

		// EVENTS

			private void OnStatus( DESevent eventObject )
			{
				DESballoonStatus valueID = GetStatus().GetValue<DESballoonStatus>();

				if( valueID == DESballoonStatus.idle )
				{
					// Idle rearms the flags for the next flight and disables the corpus touch
					// object until blind enables it again.
					balloonThrust = 0.0f;
					
					flyingBlind = true;
					
					flyingBack = false;
					
					GetGame( "# touch corpus" ).SetActive( false );

					GetGame( "# touch corpus" ).SetActive( false );
				}
				else if( valueID == DESballoonStatus.blind )
				{		
					GetAudio().GetSource().panStereo = 0.88f;

					GetAudio().SetTrack( 1 ).SetPlay();

					// Starting the fly state animates the blind and the corpus together; the blind
					// prop's exit moves status on to fly.
					GetTween().SetSelect( DESballoonStatus.fly ).SetStart();
					
					GetGame( "# touch corpus" ).SetActive( true );
				}
				else if( valueID == DESballoonStatus.fly )
				{
					GetAudio().SetStop();

					// ! needed for repeated tweenings
					if( flyingBack == false )
					{
						GetCoroutine().SetStart();
					}
				}
				else if( valueID == DESballoonStatus.fire )
				{
					GetAudio().GetSource().panStereo = 0.0f;

					GetAudio().SetTrack( 0 ).SetPlay();

					// Only the first fire before the fire mark reverses the flight. For example,
					// at normValue 0.3 the back tween starts at norm 0.7, which with start 1 and
					// target 0 corresponds to path value 0.3.
					if( flyingBlind == true && flyingBack == false )
					{
						// ! needed for passed shot tween
						GetTween().SetSelect( DESballoonStatus.back ).SetNorm( 1.0f - normValue ).SetStart();

						flyingBack = true;
					}
				}
				else if( valueID == DESballoonStatus.restore )
				{
					// SetRestore runs before the restore tween so the queues and the coroutine
					// stop feeding status changes during the restore.
					SetRestore();

					GetTween().SetSelect( DESballoonStatus.restore ).SetStart();
					
					GetAudio().GetSource().panStereo = 0.88f;

					GetAudio().SetTrack( 2 ).SetPlay();
				}
			}
			
			private void OnTouch( DESevent eventObject )
			{
				DESballoonStatus valueID = GetStatus().GetValue<DESballoonStatus>();

				if( valueID == DESballoonStatus.idle )
				{
					GetStatus().SetValue( DESballoonStatus.blind );
				}
				else if( valueID ==  DESballoonStatus.fly )
				{
					// In fly, only touches on the corpus object count. Before the fire mark they
					// run the back queue; after it they run the default queue. The other queue is
					// paused so that only one drives status.
					if( GetTouch() != null && GetTouch().name == "# touch corpus" )
					{
						if( flyingBlind == true )
						{
							GetInvoke().SetPause();

							GetInvoke( DESballoonStatus.back ).SetStart();
						}
						else
						{
							GetInvoke().SetStart();

							GetInvoke( DESballoonStatus.back ).SetPause();
						}
					}
				}
			}
			
			private void OnHide( DESevent eventObject )
			{
				GetTween().SetPause();

				SetRestore();

				DEScache.Position( DEScacheType.restore, blindTrans );
			}
			
			private void OnTime( DESreferer<DEStween,DEStweenData> eventObject )
			{
				// Reached at the path tween's 6.5 s mark: from now on fire no longer reverses the
				// flight, and the back queue sends fire and then fly after 1 s.
				if( eventObject.referer.value.Equals( DESballoonStatus.fire ) == true )
				{
					flyingBlind = false;
				
					// ! start there after firing
					GetInvoke( DESballoonStatus.back ).SetStart();
				}
			}
			
			private void OnExit( DESreferer<DEStween,DEStweenData> eventObject )
			{
				// Chains tween exits into statuses: blind prop done → fly, back path done →
				// restore, restore tween done → idle.
				if( DESballoonStatus.blind.Equals( eventObject.referer.name ) == true )
				{			
					GetStatus().SetValue( DESballoonStatus.fly );
				}
				else if( DESballoonStatus.back.Equals( eventObject.referer.name ) == true )
				{
					GetStatus().SetValue( DESballoonStatus.restore );
				}
				else if( DEStweenNames.restore.Equals( eventObject.referer.name ) == true )
				{
					GetStatus().SetValue( DESballoonStatus.idle );
				}
			}
			
			private void OnDelay( DESevent<DESinvoke> eventObject )
			{
				// Ignored during restore so queued fire or fly values cannot override it.
				if( GetStatus().IsValue( DESballoonStatus.restore ) == false )
				{
					GetStatus().SetValue( eventObject.target.GetValue() );
				}
			}
			
			private void SetRestore()
			{
				GetAudio().SetStop();

				GetCoroutine().SetPause();

				GetInvoke().SetPause();

				GetInvoke( DESballoonStatus.back ).SetPause();

				// Resets the lift offset and puts the gravity transform's parent back at its fixed
				// start position.
				balloonTrans.localPosition = Vector3.zero;

				balloonTrans.parent.localPosition = new Vector3( 5.13f, 2.37f, 2.0f );
			}

			public void SetApply( iDEStweenCalc calcObject, float newValue )
			{
				normValue = newValue;
			}
			
		// UPDATE
			
			private IEnumerable Update()
			{
				while( true )
				{
					if( GetStatus().IsValue( DESballoonStatus.fire ) == true )
					{
						// While firing, thrust grows at 0.006/s when flying back; otherwise it
						// grows at 0.01/s while the corpus is at x ≤ 0.1, or at 0.005/s only up to
						// 0.01 once past it. All of these stop at 0.05. At 60 fps, 0.01/s adds
						// about 0.00017 per frame, so it takes roughly nine frames to outweigh the
						// 0.0015 gravity.
						if( balloonThrust < 0.05f )
						{
							if( flyingBack == true )
							{
								balloonThrust += 0.006f * Time.deltaTime;
							}
							else
							{
								if( balloonCorpus.localPosition.x > 0.1f )
								{
									if( balloonThrust < 0.01f )
									{
										balloonThrust += 0.005f * Time.deltaTime;
									}
								}
								else
								{
									balloonThrust += 0.01f * Time.deltaTime;
								}
							}
						}
					}
					else
					{
						if( balloonThrust > 0.0f )
						{
							// Outside fire, thrust bleeds off at 0.005/s, so the balloon keeps
							// rising briefly before gravity wins.
							balloonThrust -= 0.005f * Time.deltaTime;
						}
					}
					
					balloonTrans.localPosition = new Vector3( balloonTrans.localPosition.x, balloonTrans.localPosition.y + balloonThrust, 0.0f ); 
					
					balloonTrans.localPosition -= balloonGravity;
					
					// Height is the lift offset plus the corpus path height. Above 4.7, or above
					// 3.7 once the corpus is left of -4.5, the flight ends with restore; below
					// -2.7 the default queue starts to fire again.
					float balloonPositionY = balloonTrans.localPosition.y + balloonCorpus.localPosition.y; 

					if( balloonPositionY > 4.7f || ( balloonCorpus.localPosition.x < -4.5f && balloonPositionY > 3.7f ) )
					{
						GetStatus().SetValue( DESballoonStatus.restore );
					}
					else if( balloonPositionY < -2.7f )
					{
						GetInvoke().SetStart();
					}

					yield return null;
				}
			}
		}
	}
}
