/*
 * Moves the whole squirrel with its audio and status. A sync tween on the parent eases its Y
 * position toward tweenMove's target in 0.3 seconds; each audio value retargets it, and an audio
 * stop sends it back to 0. The main tween holds a show state after a random delay of up to 2
 * seconds, plus idle and play states of looping random sway and bobbing, with wider sway in play.
 * When the show state exits, idle starts. Hiding pauses both tweens and resets both Y positions.
 */
using UnityEngine;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Living {

public class DESsquirrelAll : DESfigureAnim {

	public float scaleFactor;
	public float posCorrect;

	private DEStweenCalcFloat tweenMove;

	protected override void Init() {
		// Listening to status changes
		GetStatus().OnStatusEvent += OnStatus;

		// Listening to figure changes
		GetFigure().OnShowEvent += OnShow;
		GetFigure().OnHideEvent += OnHide;

		// Listening to audio
		GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
		GetFigure().GetAudio().OnStopEvent += OnStop;

		// Creating tween
		tweenMove = DEStweenListen.Target(DEStweenValue.posY, 1f, true);
		GetTween(DEStweenNames.sync)
			.SetTrans(transform.parent)
			.SetProp(0.3f).SetEase(DESeasing.CircInOut).SetListen(tweenMove);
		GetTween()
			.SetState(DEStweenNames.show)
			.SetDelay(0f, 2f).SetProp(1f).SetEase(DESeasing.BackOut).SetListen(DEStweenListen.Target(DEStweenValue.posY, 0f, -0.25f))
			.SetState(DESsquirrelStatus.idle).SetDuration(40f).SetRepeat()
				.SetTime().SetProp(4f).SetLoop().SetRepeat().SetListen(DEStweenListen.Random(DEStweenValue.rotZ, 0.5f, -0.5f))
				.SetTime().SetProp(8f).SetDelay(5f, 15f).SetLoop().SetRepeat().SetListen(DEStweenListen.Random(DEStweenValue.posY, 0f, 0.3f))
			.SetState(DESsquirrelStatus.play).SetDuration(40f).SetRepeat()
				.SetTime().SetProp(4f).SetLoop().SetRepeat().SetListen(DEStweenListen.Random(DEStweenValue.rotZ, 2f, -2f))
				.SetTime().SetProp(4f).SetListen(DEStweenListen.Target(DEStweenValue.posY, 0f, true))
				.OnExitEvent += OnExit;
	}

	private void OnStatus(DESevent eventObject) {
		DESsquirrelStatus squirrelStatus = GetStatus().GetValue<DESsquirrelStatus>();

		switch (squirrelStatus) {
			case DESsquirrelStatus.idle: {
				// Idle is skipped while hidden; after a show, the show state leads into idle
				// through OnExit.
				if (!GetFigure().IsHidden()) {
					GetTween().SetSelect(DESsquirrelStatus.idle).SetStart();
				}
			} break;

			case DESsquirrelStatus.play: {
				GetTween().SetSelect(DESsquirrelStatus.play).SetStart();
			} break;
		}
	}

	private void OnShow(DESevent eventObject) {
		// Animate show
		GetTween().SetSelect(DEStweenNames.show).SetStart();
	}

	private void OnHide(DESevent eventObject) {
		// Stop current animation
		GetTween().SetPause();

		// Reset position
		transform.PositionY(-0.25f, false);

		// Stop sync animation
		GetTween(DEStweenNames.sync).SetPause();

		// The parent is reset too, since pausing the sync tween leaves it at whatever height the
		// audio last set.
		transform.parent.PositionY(0f, false);
	}

	private void OnValue(DESevent<DESplugin> eventObject) {
		float value = eventObject.target.GetValue();

		// The value is not clamped here: value 0.5 with scaleFactor 0.2 and posCorrect 0.05 gives
		// a parent target of 0.5 * 0.2 + 0.05 = 0.15.
		float factor = value * scaleFactor + posCorrect;
		tweenMove.SetTarget().SetValue(factor);

		GetTween(DEStweenNames.sync).SetStart();
	}

	private void OnStop(DESevent eventObject) {
		tweenMove.SetTarget().SetValue(0f);
		GetTween(DEStweenNames.sync).SetStart();
	}

	private void OnExit(DESreferer<DEStween, DEStweenData> eventObject) {
		// Restart idle animation
		if (eventObject.referer.IsState(DEStweenNames.show)) {
			GetTween().SetSelect(DESsquirrelStatus.idle).SetStart();
		}
	}
}

}
