/*
 * When the xmas setting is on, lights one more candle sprite on each play status, cycling the
 * count 1, 2, 3, 4, 0. SetSwitch resets the count and hides all the sprites.
 */
using UnityEngine;
using System.Collections.Generic;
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
	public class DESwreath : DESxmasPlay
	{

		public enum DESwreathSprites
		{
			candleA		= 0,
			candleB		= 1,
			candleC		= 2,
			candleD		= 3
		}

		private int					candleCount;
	
		public DESwreath()
		{
	
		}
	
		protected override void Init()
		{
			if( DEShouse.xmas )
			{
				base.Init();
			
				GetStatus().OnStatusEvent += OnStatus;
			
				GetSprite().SetEnum<DESwreathSprites>().SetHide();
			}
		}
	
		public override void SetSwitch()
		{
			base.SetSwitch();
			
			candleCount = 0;
		
			GetSprite().SetHide();
		}

	// EVENTS

		private void OnStatus( DESevent eventObject )
		{
			if( GetStatus().IsValue( DESxmasPlayStatus.play ) )
			{
				// At 4 the count wraps: it is reset to -1 and then incremented to 0, so the fifth
				// play shows no candles and the counts run 1, 2, 3, 4, 0, 1, and so on.
				if( candleCount == 4 )
				{
					candleCount = -1;
				}
			
				candleCount++;

				List<global::System.Enum>	displayList		= new List<global::System.Enum>();

				List<global::System.Enum>	displayEnum		= GetSprite().GetEnum();
			
				// Shows the first candleCount entries of the sprite enum list in order, starting
				// with candleA.
				for( int i = 0; i < candleCount; i++ )
				{
					displayList.Add( displayEnum[ i ] );
				}

				GetSprite().SetDisplay( displayList.ToArray() );
			}
		}

	}
}
