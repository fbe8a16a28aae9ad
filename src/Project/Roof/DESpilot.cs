/*
 * Cycles the pilot's status each time the figure is touched, and plays audio to match. Dog and
 * pilot play track 0, and astronaut plays track 1 and enables the "# touch astronaut" object. Idle
 * stops the audio and disables that object again.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	public class DESpilot : DESfigure
	{
		protected override void Init()
		{
			this.OnTouchEvent += this.OnTouch;
			this.GetStatus().SetEnum<DESpilotStatus>().OnStatusEvent += this.OnStatus;
		}
		private void OnStatus(DESevent eventObject)
		{
			DESpilotStatus status = this.GetStatus().GetValue<DESpilotStatus>();
			if (status == DESpilotStatus.idle)
			{
				// Stopping audio and disabling the astronaut touch area resets the scene for idle.
				this.GetAudio().SetStop();
				this.GetGame(new string[]
				{
					"# touch astronaut"
				}).SetActive(false);
				return;
			}
			if (status == DESpilotStatus.dog)
			{
				this.GetAudio().SetTrack(0).SetPlay();
				return;
			}
			if (status == DESpilotStatus.pilot)
			{
				this.GetAudio().SetTrack(0).SetPlay();
				return;
			}
			if (status != DESpilotStatus.astronaut)
			{
				return;
			}
			this.GetAudio().SetTrack(1).SetPlay();
			this.GetGame(new string[]
			{
				"# touch astronaut"
			}).SetActive(true);
		}
		private void OnTouch(DESevent eventObject)
		{
			// Each touch advances to the next DESpilotStatus value, which then fires OnStatus.
			this.GetStatus().SetNext();
		}
	}
}
