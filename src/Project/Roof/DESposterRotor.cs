/*
 * Spins the rotor by a repeating 1080-degree Z change every 0.55 while the poster plays, and stops
 * it when the poster returns to idle.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Audio;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	using UnityEngine;

	public class DESposterRotor : DESfigureAnim
	{
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;

			GetTween().SetState(11f)
				.SetProp(0.55f).SetRepeat()
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Change(DEStweenValue.rotZ, 1080f, true)});
		}
		void OnStatus(DESevent eventObject)
		{
			DESposterStatus status = GetStatus().GetValue<DESposterStatus>();
			switch (status)
			{
				case DESposterStatus.idle:
					GetTween().SetPause();
					// The angle is snapped back to zero after pausing, so the rotor rests upright
					// and the next spin starts from zero.
					transform.localEulerAngles = Vector3.zero; break;
				case DESposterStatus.play:
					GetTween().SetStart(); break;
			}
		}
	}
}
