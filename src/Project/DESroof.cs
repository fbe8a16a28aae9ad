/*
 * Roof room type with no members of its own; its behavior comes entirely from DESroom.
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
	namespace Roof
	{

		public class DESroof : DESroom
		{
		
			public DESroof()
			{
	
			}

		}

	}
}
