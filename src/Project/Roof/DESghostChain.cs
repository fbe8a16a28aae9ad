/*
 * Drives a hanging chain figure from the ghost status and the room master's beat. A status change
 * calls DESrigidbody.Enable on the figure's transform, with false as its first argument in idle
 * and true in step01. Each "beat" message spins the rattle's body with a torque impulse.
 */
namespace landaRia.Project.Roof
{
	using UnityEngine;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Audio;
	using landaRia.Utilities.Core;

	public class DESghostChain : DESfigureAnim
	{
		Rigidbody2D rattleRigidbody;

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetRoom().GetMaster().OnBeatEvent += OnBeat;
			rattleRigidbody = GetTrans("ghost_rattle").GetComponent<Rigidbody2D>();
			DESrigidbody.Enable(transform, false, true);
		}

		#region Status

		void OnStatus(DESevent eventObject)
		{
			switch (GetStatus().GetValue<DESghostStatus>())
			{
				case DESghostStatus.idle:
					DESrigidbody.Enable(transform, false, true);
					break;

				case DESghostStatus.step01:
					DESrigidbody.Enable(transform, true, true);
					break;
			}
		}

		#endregion Status
		#region Beat

		void OnBeat(DESreferer<DESmaster, string> eventObject)
		{
			if (eventObject.referer != "beat")
				return;
			// The impulse is 4 in step01 and 10 in any other status, including idle.
			float power = GetStatus().IsValue(DESghostStatus.step01) ? 4 : 10;
			rattleRigidbody.AddTorque(power, ForceMode2D.Impulse);
		}

		#endregion Beat
	}
}
