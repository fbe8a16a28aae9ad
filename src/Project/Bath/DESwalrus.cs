/*
 * A walrus figure whose status advances on every touch. Idle stops the audio, and every other
 * status plays the track chosen by that status value.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DESwalrus : DESfigure
	{
		// Protected Methods

		protected override void Init()
		{
			OnTouchEvent += OnTouch;

			GetStatus().SetEnum<DESwalrusStatus>().OnStatusEvent += OnStatus;
		}


		// Private Methods

		private void OnStatus(DESevent eventObject)
		{
			DESwalrusStatus walrusStatus = GetStatus().GetValue<DESwalrusStatus>();

			if (walrusStatus == DESwalrusStatus.idle)
			{
				GetAudio().SetStop();
			}
			else
			{
				GetAudio().SetTrack(walrusStatus).SetPlay();
			}
		}


		private void OnTouch(DESevent eventObject)
		{
			GetStatus().SetNext();
		}
	}
}
