/*
 * Preload room type that adds only two inspector arrays of tk2d sprites, exterior and arrow, on
 * top of DESroom.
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

		public class DESpreload : DESroom
		{

			public tk2dSprite[]					exteriorList;
	
			public tk2dSprite[]					arrowList;
		
			public DESpreload()
			{
	
			}

		}

	}
}
