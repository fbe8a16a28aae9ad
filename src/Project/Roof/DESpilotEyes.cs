/*
 * Blinks the pilot's eyes with an endless invoke queue. After a random wait of 3–7 seconds the
 * queue's value becomes closed, and 0.25 seconds later it becomes open; OnDelay displays whichever
 * value fires. Each instance knows whether it sits under the astronaut parent. Astronaut eyes are
 * shown only for the astronaut status, and the others for idle, dog and pilot. SetShow pairs
 * showing with starting the blink queue, and hiding with pausing it.
 */
using System;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;
namespace landaRia.Project.Roof
{
	public class DESpilotEyes : DESfigureAnim
	{
		private enum DESpilotEyesSprites
		{
			open,
			closed
		}
		private bool astronautPilot;
		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetSprite().SetEnum<DESpilotEyes.DESpilotEyesSprites>();
			this.GetParent<DESpilotHead>().GetSprite().SetConflict(this.GetSprite());
			// Compares the parent's name with the enum name, so this depends on the astronaut
			// eyes' parent object being named after that value.
			this.astronautPilot = (base.transform.parent.name == DESpilotStatus.astronaut.ToString());
			if (this.astronautPilot)
			{
				// Astronaut eyes start hidden, since every status but astronaut hides them.
				this.GetSprite().SetHide();
			}
			this.GetFigure().OnShowEvent += this.OnShow;
			this.GetFigure().OnHideEvent += this.OnHide;
			this.GetInvoke().SetQueue(-1).SetRandom(3f, 7f, DESpilotEyes.DESpilotEyesSprites.closed).SetDelay(0.25f, DESpilotEyes.DESpilotEyesSprites.open).OnDelayEvent += this.OnDelay;
		}
		private void OnStatus(DESevent eventObject)
		{
			DESpilotStatus status = this.GetStatus().GetValue<DESpilotStatus>();
			if (status == DESpilotStatus.idle)
			{
				this.SetShow(!this.astronautPilot);
				return;
			}
			if (status == DESpilotStatus.dog)
			{
				this.SetShow(!this.astronautPilot);
				return;
			}
			if (status == DESpilotStatus.pilot)
			{
				this.SetShow(!this.astronautPilot);
				return;
			}
			if (status != DESpilotStatus.astronaut)
			{
				return;
			}
			this.SetShow(this.astronautPilot);
		}
		private void OnShow(DESevent eventObject)
		{
			// Showing the figure always shows only the non-astronaut eyes, whatever the current
			// status.
			this.SetShow(!this.astronautPilot);
		}
		private void OnHide(DESevent eventObject)
		{
			this.SetShow(false);
			// The non-astronaut eyes switch to the closed sprite after hiding.
			if (!this.astronautPilot)
			{
				this.GetSprite().SetDisplay(new Enum[]
				{
					DESpilotEyes.DESpilotEyesSprites.closed
				});
			}
		}
		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			this.GetSprite().SetDisplay(new Enum[]
			{
				eventObject.target.GetValue()
			});
		}
		/// <summary>
		/// Showing resets the sprite to open before the blink queue starts, so a blink never
		/// resumes from closed.
		/// </summary>
		private void SetShow(bool showStatus)
		{
			if (showStatus)
			{
				this.GetSprite().SetDisplay(new Enum[]
				{
					DESpilotEyes.DESpilotEyesSprites.open
				});
				this.GetInvoke().SetStart();
				return;
			}
			this.GetSprite().SetHide();
			this.GetInvoke().SetPause();
		}
	}
}
