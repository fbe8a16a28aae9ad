/*
 * Tilts the picture head by tweening the Z rotation of the picture_head transform toward one
 * shared target, rotCalc, which the status, audio-value and MIDI-silence handlers each retarget
 * before restarting the same tween. Showing tilts to -20 and starts a 0.8 second invoke. While
 * that invoke runs, audio values are ignored, and when it fires the figure status advances. Idle
 * pauses the invoke and levels the head at 0.
 */
using UnityEngine;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Living {

public class DESpictureHead : DESfigureAnim {

	private DEStweenCalcFloat rotCalc;
	public float rotFactor;

	protected override void Init() {
		// Listening to status changes
		GetStatus().OnStatusEvent += OnStatus;

		// Listening to figure changes
		GetFigure().OnHideEvent += OnHide;

		// Creating tweens
		rotCalc = DEStweenListen.Target(DEStweenValue.rotZ, 1f, true);
		GetTween()
			.SetTrans("picture_head")
			.SetProp(1f).SetEase(DESeasing.QuartOut)
			.SetListen(rotCalc);

		// Invoke for hiding
		GetInvoke().SetDelay(0.8f).OnDelayEvent += OnDelay;

		// Listening to audio
		GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
		GetFigure().GetAudio().GetPlugin<DESpluginMidi>().OnNullEvent += OnNull;
	}

	private void OnStatus(DESevent eventObject) {
		DESpictureStatus pictureStatus = GetStatus().GetValue<DESpictureStatus>();

		switch (pictureStatus) {
			case DESpictureStatus.idle: {
				GetInvoke().SetPause();
				rotCalc.SetTarget().SetValue(0f);
				GetTween().SetStart();
			} break;

			case DESpictureStatus.show: {
				GetInvoke().SetStart();
				rotCalc.SetTarget().SetValue(-20f);
				GetTween().SetStart();
			} break;
		}
	}

	private void OnHide(DESevent eventObject) {
		// Stop tweens
		GetTween().SetPause();
	}

	private void OnValue(DESevent<DESplugin> eventObject) {
		if (GetInvoke().IsRunning()) {
			return;
		}

		float value = eventObject.target.GetValue();

		// A value of exactly 1 only moves the head during the day status.
		if (GetStatus().IsValue(DESpictureStatus.day) || (value != 1f)) {
			// Lower values tilt further: value 0.5 with rotFactor 10 gives 0.5 * 10 = 5, while 0.9
			// leaves 0.1, which is clamped up to 0.25 and gives 2.5.
			float factor = Mathf.Clamp(1f - value, 0.25f, 1f) * rotFactor;
			rotCalc.SetTarget().SetValue(factor);
			GetTween().SetStart();
		}
	}

	private void OnNull(DESevent<DESpluginMidi> eventObject) {
		// Readings below 0.15 keep the current tilt; higher ones level the head at 0.
		if (eventObject.target.GetNull() < 0.15f) {
			return;
		}
		rotCalc.SetTarget().SetValue(0f);
		GetTween().SetStart();
	}

	private void OnDelay(DESevent<DESinvoke> eventObject) {
		GetFigure().GetStatus().SetNext();
	}
}

}
