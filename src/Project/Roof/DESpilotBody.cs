/*
 * Registers DESpilotSprites and shows one body sprite per status. Idle and dog both show the idle
 * sprite, pilot shows pilot and astronaut shows astronaut. Any other status leaves the display
 * unchanged.
 */
using System;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	public class DESpilotBody : DESfigureAnim
	{
		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetSprite().SetEnum<DESpilotSprites>();
		}
		private void OnStatus(DESevent eventObject)
		{
			DESpilotStatus status = this.GetStatus().GetValue<DESpilotStatus>();
			if (status == DESpilotStatus.idle || status == DESpilotStatus.dog)
			{
				this.GetSprite().SetDisplay(new Enum[]
				{
					DESpilotSprites.idle
				});
				return;
			}
			if (status == DESpilotStatus.pilot)
			{
				this.GetSprite().SetDisplay(new Enum[]
				{
					DESpilotSprites.pilot
				});
				return;
			}
			if (status != DESpilotStatus.astronaut)
			{
				return;
			}
			this.GetSprite().SetDisplay(new Enum[]
			{
				DESpilotSprites.astronaut
			});
		}
	}
}
