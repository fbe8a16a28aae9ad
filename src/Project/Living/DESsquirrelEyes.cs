/*
 * Blinks the squirrel's eyes with a queued invoke. After a random 3 to 7 seconds it reports
 * closed, 0.25 seconds later it reports open, and OnDelay displays whichever sprite is reported.
 * Showing the figure restarts the queue from open. Hiding pauses it on closed.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Living {

public class DESsquirrelEyes : DESfigureAnim {

	private enum DESsquirrelEyesSprites {
		closed,
		open,
	}

	protected override void Init() {
		// Creating sprites
		GetSprite().SetEnum<DESsquirrelEyesSprites>().SetDisplay(DESsquirrelEyesSprites.open);

		// Listening to figure changes
		GetFigure().OnShowEvent += OnShow;
		GetFigure().OnHideEvent += OnHide;

		// Usings invokes
		GetInvoke()
			.SetQueue(-1)
			.SetRandom(3f, 7f, DESsquirrelEyesSprites.closed)
			.SetDelay(0.25f, DESsquirrelEyesSprites.open).OnDelayEvent += OnDelay;
	}

	private void OnDelay(DESevent<DESinvoke> eventObject) {
		GetSprite().SetDisplay(eventObject.target.GetValue());
	}

	private void OnShow(DESevent eventObject) {
		GetInvoke().SetTrigger(DESsquirrelEyesSprites.open).SetStart();
	}

	private void OnHide(DESevent eventObject) {
		GetInvoke().SetTrigger(DESsquirrelEyesSprites.closed).SetPause();
	}
}

}
