/*
 * Layers the pilot's head sprites by status. When DEShouse.xmas is set, idle and dog add the xmas
 * sprite on top of idle, otherwise they show idle alone. Pilot shows idle with pilot, and
 * astronaut shows only astronaut. Init applies the same display as idle, so the head is correct
 * before any status event.
 */
using System;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;
namespace landaRia.Project.Roof
{
	public class DESpilotHead : DESfigureAnim
	{
		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetSprite().SetEnum<DESpilotSprites>();
			if (!DEShouse.xmas)
			{
				this.GetSprite().SetDisplay(new Enum[]
				{
					DESpilotSprites.idle
				});
				return;
			}
			this.GetSprite().SetDisplay(new Enum[]
			{
				DESpilotSprites.idle,
				DESpilotSprites.xmas
			});
		}
		private void OnStatus(DESevent eventObject)
		{
			DESpilotStatus status = this.GetStatus().GetValue<DESpilotStatus>();
			if (status == DESpilotStatus.idle || status == DESpilotStatus.dog)
			{
				if (!DEShouse.xmas)
				{
					this.GetSprite().SetDisplay(new Enum[]
					{
						DESpilotSprites.idle
					});
					return;
				}
				this.GetSprite().SetDisplay(new Enum[]
				{
					DESpilotSprites.idle,
					DESpilotSprites.xmas
				});
				return;
			}
			else
			{
				if (status == DESpilotStatus.pilot)
				{
					this.GetSprite().SetDisplay(new Enum[]
					{
						DESpilotSprites.idle,
						DESpilotSprites.pilot
					});
					return;
				}
				// Statuses other than these four keep the current sprites.
				if (status != DESpilotStatus.astronaut)
				{
					return;
				}
				this.GetSprite().SetDisplay(new Enum[]
				{
					DESpilotSprites.astronaut
				});
				return;
			}
		}
	}
}
