/*
 * Drives the squirrel's mouth from audio. Each audio value shows the open sprite and retargets
 * scaleCalc. The tween on squirrel_mouthOpen then squashes the Y scale to scaleMinimum in 0.1
 * seconds and grows it to the computed height in 0.2 seconds. Idle status and MIDI silence
 * readings of 0.28 or more show the closed sprite, and an audio stop tweens the scale to 0.
 */
using UnityEngine;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Living {

public class DESsquirrelMouth : DESfigureAnim {

	private enum DESsquirrelMouthSprites {
		closed,
		open,
	}

	private Transform transMouth;
	private DEStweenCalcFloat scaleCalc;
	public float scaleFactor;
	public float scaleMinimum;

	protected override void Init() {
		// Listening to status changes
		GetStatus().OnStatusEvent += OnStatus;

		// Creating sprites
		GetSprite().SetEnum<DESsquirrelMouthSprites>();

		// Listening to figure changes
		GetFigure().OnHideEvent += OnHide;

		// Listening to audio
		GetFigure().GetAudio().OnStopEvent += OnStop;
		GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
		GetFigure().GetAudio().GetPlugin<DESpluginMidi>().OnNullEvent += OnNull;

		// Creating tweens
		scaleCalc = DEStweenListen.Target(DEStweenValue.scaleY, 1f, true);
		transMouth = GetTrans("squirrel_mouthOpen");
		GetTween()
			.SetTrans(transMouth)
			.SetProp(0.1f).SetEase(DESeasing.QuartOut).SetListen(DEStweenListen.Target(DEStweenValue.scaleY, scaleMinimum, true))
			.SetProp(0.2f).SetEase(DESeasing.QuartOut).SetListen(scaleCalc);

		// The scale saved here, before any tween has run, is what OnHide restores, so this step
		// must come after transMouth is looked up.
		DEScache.Scale(DEScacheType.save, transMouth);
	}

	private void OnStatus(DESevent eventObject) {
		DESsquirrelStatus squirrelStatus = GetStatus().GetValue<DESsquirrelStatus>();

		switch (squirrelStatus) {
			case DESsquirrelStatus.idle: {
				GetSprite().SetDisplay(DESsquirrelMouthSprites.closed);
			} break;
		}
	}

	private void OnHide(DESevent eventObject) {
		// Stop animation
		GetTween().SetPause();

		// Restore scale
		DEScache.Scale(DEScacheType.restore, transMouth);
	}

	private void OnValue(DESevent<DESplugin> eventObject) {
		GetSprite().SetDisplay(DESsquirrelMouthSprites.open);

		float value = eventObject.target.GetValue();

		// Louder values open wider: value 0.8 with scaleFactor 1 and scaleMinimum 0.2 gives 0.8 +
		// 0.2 = 1.0, while any value at or below 0.45 gives 0.65.
		float factor = Mathf.Clamp(value, 0.45f, 1f) * scaleFactor + scaleMinimum;
		scaleCalc.SetTarget().SetValue(factor);
		GetTween().SetStart();
	}

	private void OnNull(DESevent<DESpluginMidi> eventObject) {
		if (eventObject.target.GetNull() < 0.28f) {
			return;
		}

		// While hidden, OnHide has already paused the tween and restored the scale, so the sprite
		// is left alone.
		if (!GetFigure().IsHidden()) {
			GetTween().SetPause();
			GetSprite().SetDisplay(DESsquirrelMouthSprites.closed);
		}
	}

	private void OnStop(DESevent eventObject) {
		// Restore mouth
		scaleCalc.SetTarget().SetValue(0f);
		GetTween().SetStart();
	}
}

}
