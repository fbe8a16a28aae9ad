/*
 * Toggles playback of the sibling DESmaster's audio source whenever DESinput reports a touch
 * registered in Start; the master component is looked up lazily and then cached.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Audio;
using landaRia.System.Client;
using HedgehogTeam.EasyTouch;
using landaRia.Utilities.Events;

namespace landaRia.Devel.Beat
{
	/// <summary>
	/// DESb master.
	/// </summary>
	public class DESbeatMaster : MonoBehaviour
	{
		private DESmaster startMaster;
		
		void Start()
		{
			DESinput.Instance
				.SetFind(transform, "collider", OnTouch, DESinputEvents.OnBegin, DESinputEvents.OnTouch);
		}
		
		/// <summary>
		/// Looked up on first call rather than in Start, so other components (DESbeatObserve.Start
		/// among them) can fetch it whatever order Start runs in.
		/// </summary>
		public DESmaster GetMaster()
		{
			if(startMaster == null)
				startMaster = GetComponent<DESmaster>();
			return startMaster;
		}
		
		void OnTouch(DESevent eventObject)
		{
			if(GetMaster().GetSource().isPlaying)
				GetMaster().SetStop();
			else
				GetMaster().SetPlay();
		}
	}
}
