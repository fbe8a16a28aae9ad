/*
 * A figure that reacts to a touch in idle status. It hides its sprite, starts a 0.2 second delay,
 * moves the mixer to the switch snapshot, and plays its sound unless silenced. When the delay
 * fires, every other figure in the scene and in its groups gets SetSwitch, and the clean snapshot
 * is applied at once. Status returns to idle when the sound ends, or right after the delay in
 * silent mode, and idle shows the sprite again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.System.Base;
using landaRia.System.Frame;

namespace landaRia.Project
{
	public class DESswitch : DESfigure
	{
        // VARIABLES
        // ---------------------------------------------------------------

        public AudioMixerSnapshot roomClean;
        public AudioMixerSnapshot roomSwtich;
		private bool switchSilent;
		
		public enum DESswitchSprites { switch_on }

        // SCRIPT
        // ---------------------------------------------------------------

        protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESswitchStatus>().OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESswitchSprites>();
			OnHideEvent += OnHide;
			// The delay started in OnStatus triggers OnDelay 0.2 seconds later.
			GetInvoke().SetDelay(0.2f).OnDelayEvent += OnDelay;
			GetAudio().OnEndEvent += OnEnd;
		}

        // ACCESS
        // ---------------------------------------------------------------
		
		public void SetSilent()
		{
			switchSilent = true;
		}

        // RESPONSE
        // ---------------------------------------------------------------
		
		private void OnStatus(DESevent eventObject)
		{
			DESswitchStatus statusStep = GetStatus().GetValue<DESswitchStatus>();
			if (statusStep == DESswitchStatus.idle)
			{
				GetSprite().SetShow();
			}
			else if (statusStep == DESswitchStatus.play)
			{
				GetSprite().SetHide();
				GetInvoke().SetStart();
                roomSwtich.TransitionTo(0.2f);
                if (!switchSilent)
				{
					GetAudio().SetPlay();
				}
			}
		}
		
		private void OnTouch(DESevent eventObject)
		{
			// Touches during play are ignored, so the switch cannot restart until it is back to
			// idle.
			if (GetStatus().IsValue(DESswitchStatus.idle))
			{
				GetStatus().SetValue(DESswitchStatus.play);
			}
		}
		
		private void OnHide(DESevent eventObject)
		{
			// Hiding pauses a pending delay.
			GetInvoke().SetPause();
		}
		
		private void OnDelay(DESevent eventObject)
		{
			// Collects direct figures plus the figures of each group. The switch itself is
			// skipped, and SetSwitch resets other figures whose switchFirst is set.
			List<DESfigure> allChild = GetParent<DESscene>().GetChildren<DESfigure>();
			List<DESgroup> groupList = GetParent<DESscene>().GetChildren<DESgroup>();
			foreach (DESgroup groupObject in groupList)
			{
				List<DESfigure> alterChild = groupObject.GetChildren<DESfigure>();
				foreach (DESfigure alterItem in alterChild)
				{
					if (alterItem != this)
					{
						allChild.Add(alterItem);
					}
				}
			}
			foreach (DESfigure childItem in allChild)
			{
				if (childItem != null && childItem != this)
				{
					childItem.SetSwitch();
				}
			}
            roomClean.TransitionTo(0f);
            // Silent mode plays no sound, so no end event would return the status to idle. It is
            // reset here, and the flag is cleared so SetSilent covers one activation.
            if (switchSilent)
			{
				GetStatus().SetValue(DESswitchStatus.idle);
				switchSilent = false;
			}
		}
		
		private void OnEnd(DESevent eventObject)
		{
			// In normal mode, the end of the sound returns the status to idle, and OnStatus then
			// shows the sprite again.
			GetStatus().SetValue(DESswitchStatus.idle);
		}
	}
}
