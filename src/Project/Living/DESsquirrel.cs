/*
 * Acts as the root squirrel figure. Each touch steps the status to its next DESsquirrelStatus
 * value. The status handler plays the figure's audio in play and stops it in idle, and any other
 * value leaves the audio as it is.
 */
using UnityEngine;
using landaRia.Utilities.Events;

namespace landaRia.Project.Living {
public class DESsquirrel : DESfigure {

	protected override void Init() {
		// Listening to touch
		OnTouchEvent += OnTouch;

		// Listening to status changes
		GetStatus().SetEnum<DESsquirrelStatus>().OnStatusEvent += OnStatus;
	}

	private void OnStatus(DESevent eventObject) {
		DESsquirrelStatus squirrelStatus = GetStatus().GetValue<DESsquirrelStatus>();

		switch (squirrelStatus) {
			case DESsquirrelStatus.idle: {
				GetAudio().SetStop();
			} break;

			case DESsquirrelStatus.play: {
				GetAudio().SetPlay();
			} break;
		}
	}

	private void OnTouch(DESevent eventObject) {
		GetStatus().SetNext();
	}
}

}
