/*
 * Defines DESgroup as a DESframe subtype that adds no members, so all of its behaviour comes from
 * the base class.
 */
using UnityEngine;

using landaRia.System.Base;
using landaRia.Utilities.Base;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.System.Frame
{
	public class DESgroup : DESframe
	{

	}
}
