/*
 * When the xmas setting is on, lights a random number of candle sprites on each play status. The
 * counts are drawn from a bag of 1..5 that is refilled and shuffled once empty, so no count
 * repeats until all five are used. SetSwitch hides all the sprites.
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
	public class DEStree : DESxmasPlay
	{

		public enum DESwreathSprites
		{
			candleA		= 0,
			candleB		= 1,
			candleC		= 2,
			candleD		= 3,
			candleE		= 4
		}

		private List<int>			randomList;
	
		private int					lastRandom;
	
		public DEStree()
		{
	
		}
	
		protected override void Init()
		{
			if( DEShouse.xmas )
			{
				base.Init();
			
				GetStatus().OnStatusEvent += OnStatus;
			
				GetSprite().SetEnum<DESwreathSprites>().SetHide();
			
				// Starting value that is passed to the first DESrandom.List call together with the
				// bag.
				lastRandom = Random.Range( 0, 5 );
			}
		}
	
		public override void SetSwitch()
		{
			base.SetSwitch();
		
			GetSprite().SetHide();
		}

	// EVENTS

		private void OnStatus( DESevent eventObject )
		{
			if( GetStatus().IsValue( DESxmasPlayStatus.play ) )
			{
				// Refills the bag with counts 1..5 when it is empty, passing the previous count
				// along to DESrandom.List.
				if( randomList == null || randomList.Count == 0 )
				{
					randomList = new List<int>()
					{
						1, 2, 3, 4, 5
					};

					DESrandom.List( randomList, lastRandom );
				}

				// Takes the next count from the bag. For example, 3 shows the first three entries
				// of the shuffled candle list, so which candles light also varies.
				lastRandom = randomList[ 0 ];
			
				randomList.RemoveAt( 0 );

				List<global::System.Enum>	displayList	= new List<global::System.Enum>();

				List<global::System.Enum>	spriteList	= GetSprite().GetEnum();
					
				DESrandom.List( spriteList );
			
				for( int i = 0; i < lastRandom; i++ )
				{
					displayList.Add( spriteList[ i ] );
				}

				GetSprite().SetDisplay( displayList.ToArray() );
			}
		}

	}
}
