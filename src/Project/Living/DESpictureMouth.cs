/*
 * Animates the picture mouth from audio. Each audio value shows the open sprite and retargets
 * scaleCalc. The tween on picture_mouthOpen then squashes the Y scale to scaleMinimum in 0.06
 * seconds and grows it to the computed height in 0.2 seconds. Status picks the sprite, closed for
 * idle and open for show, and a MIDI silence reading of 0.2 or more pauses the tween and closes
 * the mouth.
 */
using UnityEngine;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Living {

public class DESpictureMouth : DESfigureAnim {

	private enum DESpictureMouthSprites {
		picture_mouthClosed,
		picture_mouthOpen,
	}

	private DEStweenCalcFloat scaleCalc;
	public float scaleFactor;
	public float scaleMinimum;

	protected override void Init() {
		// Listening to status changes
		GetStatus().OnStatusEvent += OnStatus;

		// Creating sprites
		GetSprite().SetEnum<DESpictureMouthSprites>();

		// Creating tweens
		scaleCalc = DEStweenListen.Target(DEStweenValue.scaleY, 1f, true);
		GetTween()
			.SetTrans("picture_mouthOpen")
			.SetProp(0.06f).SetEase(DESeasing.QuartOut).SetListen(DEStweenListen.Target(DEStweenValue.scaleY, scaleMinimum, true))
			.SetProp(0.2f).SetEase(DESeasing.QuartOut).SetListen(scaleCalc);

		// Listening to audio
		GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
		GetFigure().GetAudio().GetPlugin<DESpluginMidi>().OnNullEvent += OnNull;
	}

	private void OnStatus(DESevent eventObject) {
		if (GetStatus().IsValue(DESpictureStatus.idle)) {
			GetSprite().SetDisplay(DESpictureMouthSprites.picture_mouthClosed);
		} else

		if (GetStatus().IsValue(DESpictureStatus.show)) {
			GetSprite().SetDisplay(DESpictureMouthSprites.picture_mouthOpen);
		}
	}

	private void OnValue(DESevent<DESplugin> eventObject) {
		float value = eventObject.target.GetValue();

		// As in the head, a value of exactly 1 is skipped unless the status is day.
		if (GetStatus().IsValue(DESpictureStatus.day) || value != 1f) {
			GetSprite().SetDisplay(DESpictureMouthSprites.picture_mouthOpen);
			// Value 0.2 with scaleFactor 1 and scaleMinimum 0.1 gives clamp(0.8, 0.5, 1) + 0.1 =
			// 0.9, while value 0.9 leaves 0.1, which is clamped up to 0.5 and gives 0.6.
			float factor = Mathf.Clamp(1f - value, 0.5f, 1f) * scaleFactor + scaleMinimum;
			scaleCalc.SetTarget().SetValue(factor);
			GetTween().SetStart();
		}
	}

	private void OnNull(DESevent<DESpluginMidi> eventObject) {
		// Short silences below 0.2 leave the mouth moving.
		if (eventObject.target.GetNull() < 0.2f) {
			return;
		}
		GetTween().SetPause();
		GetSprite().SetDisplay(DESpictureMouthSprites.picture_mouthClosed);
	}
}

}
