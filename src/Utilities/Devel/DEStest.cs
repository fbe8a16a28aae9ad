/*
 * Declares a MonoBehaviour whose Start method is empty, so attaching it adds no behaviour.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Events;

namespace landaRia.Utilities.Devel {
	/// <summary>
	/// 
	/// test
	/// 
	/// </summary>
	public class DEStest : MonoBehaviour {

		protected void Start ()
		{
		}

	}
}
