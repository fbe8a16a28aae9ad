/*
 * Blinks a sprite in time with the room master's beat. Each beat shows the closed sprite and
 * starts a 0.2 second delay, and when the delay ends the open sprite is shown again. A status
 * named idle also reopens it.
 */
using UnityEngine;
using System;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;


namespace landaRia.Project.Roof
{
	public class DESdummyBeat : DESfigureAnim
	{
		enum DESdummyBeatSprites { open, closed }




		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;

			GetSprite().SetEnum<DESdummyBeatSprites>();

			GetInvoke().SetDelay(0.2f).OnDelayEvent += OnHide;

			GetRoom().GetMaster().OnBeatEvent += OnBeat;
		}


		void OnStatus(DESevent eventObject)
		{
			// The status is read as a plain Enum and matched by name, so any enum with a member
			// called idle triggers the reset.
			Enum status = GetStatus().GetValue<Enum>();

			if(status.ToString() == "idle")
			{
				GetSprite().SetDisplay(DESdummyBeatSprites.open);
			}
		}


		void OnBeat(DESevent eventObject)
		{
			GetSprite().SetDisplay(DESdummyBeatSprites.closed);
			GetInvoke().SetStart();
		}


		void OnHide(DESevent eventObject)
		{
			GetSprite().SetDisplay(DESdummyBeatSprites.open);
		}

	}

}
