using System;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	/// <summary>
	/// Dog shares the idle body sprite; only pilot and astronaut change it.
	/// </summary>
	public class DESpilotBody : DESfigureAnim
	{
		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += new DESeventDelegate<DESstatus>(this.OnStatus);
			this.GetSprite(null).SetEnum<DESpilotSprites>();
		}
		private void OnStatus(DESevent eventObject)
		{
			DESpilotStatus a = this.GetStatus().GetValue<DESpilotStatus>();
			if (a == DESpilotStatus.idle || a == DESpilotStatus.dog)
			{
				this.GetSprite(null).SetDisplay(new Enum[]
				{
					DESpilotSprites.idle
				});
				return;
			}
			if (a == DESpilotStatus.pilot)
			{
				this.GetSprite(null).SetDisplay(new Enum[]
				{
					DESpilotSprites.pilot
				});
				return;
			}
			if (a != DESpilotStatus.astronaut)
			{
				return;
			}
			this.GetSprite(null).SetDisplay(new Enum[]
			{
				DESpilotSprites.astronaut
			});
		}
	}
}
