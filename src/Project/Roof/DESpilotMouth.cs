/*
 * Drives the pilot's mouth sprite from audio. On each status change it removes its audio handlers,
 * then adds them back only when the name of its parent object matches the new status. Each value
 * event from the audio plugin opens the mouth and retargets the second step of a two-step Y-scale
 * tween by volume. A MIDI null reading of 0.1 or more pauses the tween and closes the mouth, and
 * hiding the figure also pauses the tween.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Audio;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	using UnityEngine;

	public class DESpilotMouth : DESfigureAnim
	{
		/// <summary>
		/// Target of the tween's second step. It is built at 1 in Init, and OnValue rewrites its
		/// value on every audio reading, so each restart scales toward the latest volume.
		/// </summary>
		DEStweenCalcFloat scaleCalc;

		public float scaleFactor;
		public float scaleMinimum;

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnHideEvent += OnHide;

			GetSprite().SetEnum<DESpilotMouthSprites>();
			GetParent<DESpilotHead>().GetSprite().SetConflict(GetSprite());
			// A mouth whose parent is named after the astronaut status starts hidden.
			if (transform.parent.name == DESpilotStatus.astronaut.ToString())
			{
				GetSprite().SetHide();
			}

			scaleCalc = DEStweenListen.Target(DEStweenValue.scaleY, 1f, true);

			// The first step shrinks Y toward scaleMinimum and the second grows it to scaleCalc's
			// current value, each over 0.08 with QuartOut easing.
			GetTween().SetTrans("pilot_mouthOpen")
				.SetProp(0.08f)
				.SetEase(new DESeasingMethod(DESeasing.QuartOut))
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Target(DEStweenValue.scaleY, scaleMinimum, true)})
				.SetProp(0.08f)
				.SetEase(new DESeasingMethod(DESeasing.QuartOut))
				.SetListen(new iDEStweenCalc[]{scaleCalc});
		}

		void OnStatus(DESevent eventObject)
		{
			// Handlers are removed first so that repeated status events cannot attach OnValue and
			// OnNull twice; removing a handler that is not attached leaves a C# event unchanged.
			SetUnregister();
			DESpilotStatus status = GetStatus().GetValue<DESpilotStatus>();
			switch (status)
			{
				case DESpilotStatus.idle:
					// In idle, only a mouth under a parent named idle shows the closed sprite; any
					// other mouth passes null to SetDisplay.
					GetSprite().SetDisplay(transform.parent.name == DESpilotStatus.idle.ToString() ? DESpilotMouthSprites.pilot_mouthClosed : (global::System.Enum)null); break;
				case DESpilotStatus.pilot:
				case DESpilotStatus.dog:
					if (transform.parent.name == DESpilotStatus.idle.ToString())
					{
						SetRegister();
					}
					break;
				case DESpilotStatus.astronaut:
					if (transform.parent.name == DESpilotStatus.astronaut.ToString())
					{
						SetRegister();
					}
					break;
			}
		}
		void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
		}

		#region VoiceSequence
		void SetRegister()
		{
			DESaudio audio = GetFigure().GetAudio();
			audio.GetPlugin().OnValueEvent += OnValue;
			audio.GetPlugin<DESpluginMidi>().OnNullEvent += OnNull;
		}
		void SetUnregister()
		{
			DESaudio audio = GetFigure().GetAudio();
			audio.GetPlugin().OnValueEvent -= OnValue;
			audio.GetPlugin<DESpluginMidi>().OnNullEvent -= OnNull;
		}

		void OnValue(DESevent<DESplugin> eventObject)
		{
			GetSprite().SetDisplay(DESpilotMouthSprites.pilot_mouthOpen);
			float volume = eventObject.target.GetValue();
			// Volume is clamped to 0.65..1, so the target lies between scaleMinimum +
			// 0.65*scaleFactor and scaleMinimum + scaleFactor; with both fields at 0.5, a volume
			// of 0.3 gives 0.825 and a volume of 2 gives 1.0.
			float factor = Mathf.Clamp(volume, 0.65f, 1f) * scaleFactor + scaleMinimum;
			scaleCalc.SetTarget().SetValue(factor);
			GetTween().SetStart(); // start tween
		}
		void OnNull(DESevent<DESpluginMidi> eventObject)
		{
			// Readings under 0.1 are ignored, so the mouth stays open.
			if (eventObject.target.GetNull() < 0.1f)
			{
				return;
			}
			GetTween().SetPause();
			GetSprite().SetDisplay(DESpilotMouthSprites.pilot_mouthClosed);
		}
		#endregion

		enum DESpilotMouthSprites
		{
			pilot_mouthClosed,
			pilot_mouthOpen,
		}
	}
}
