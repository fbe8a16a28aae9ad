/*
 * Only when the xmas setting is on, wiggles the living_gift_green_xmas transform on each play
 * status: a repeating swing of rotation Z between -20 and 20, then a return to 0. Switch and hide
 * both pause the tween and put back the rotation saved in Init.
 */
using UnityEngine;
using landaRia.Utilities;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Base;
using landaRia.Utilities.Manager;
using landaRia.System.Base;
using landaRia.Utilities.Tween;
using landaRia.System.Client;
using landaRia.System.Frame;
using landaRia.Project;

namespace landaRia.Project
{
	public class DESgiftGreen : DESfigureAnim
	{

		public DESgiftGreen()
		{

		}

		protected override void Init()
		{
			// With xmas off, nothing is subscribed and base.Init is skipped, so the figure never
			// reacts.
			if( DEShouse.xmas )
			{
				base.Init();
							
				GetStatus().OnStatusEvent += OnStatus;

				GetFigure().OnSwitchEvent += OnSwitch;
				GetFigure().OnHideEvent += OnHide;

				GetTween()
					.SetTrans( "living_gift_green_xmas" )
					.SetProp( 0.13f )
					.SetRepeat( 10 )
					.SetLoop( 0.25f )
						.SetListen( DEStweenListen.Target( DEStweenValue.rotZ, -20.0f, 20.0f ) )
					.SetProp( 0.20f )
						.SetListen( DEStweenListen.Target( DEStweenValue.rotZ, 0.0f, true ) );

				// Saved so that OnSwitch and OnHide can return the gift to its rest rotation after
				// an interrupted swing.
				DEScache.Rotation( DEScacheType.save, GetTrans( "living_gift_green_xmas" ) );
			}
		}

	// EVENTS

		private void OnStatus( DESevent eventObject )
		{
			DESxmasPlayStatus valueID = GetStatus().GetValue<DESxmasPlayStatus>();

			if( valueID == DESxmasPlayStatus.play )
			{
				GetTween().SetStart();
			}
		}

		private void OnSwitch( DESevent eventObject )
		{
			GetTween().SetPause();

			DEScache.Rotation( DEScacheType.restore, GetTrans( "living_gift_green_xmas" ) );
		}

		private void OnHide( DESevent eventObject )
		{
			GetTween().SetPause();

			DEScache.Rotation( DEScacheType.restore, GetTrans( "living_gift_green_xmas" ) );
		}

	}
}
