using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project {
	/// <summary>
	/// Status cycles idle to play and back; a touch is accepted only in idle, so repeated taps
	/// during playback are ignored.
	/// </summary>
	public class DESxmasPlay : DESxmas {
#region Переменные
		// спрайт обычный?
		public bool defaultSprite = true; // ДА/НЕТ

		// только при ожидании
		public bool touchIdleOnly = true; // ДА/НЕТ
#endregion

#region Builder
		public DESxmasPlay() {
		}
#endregion

#region Реализация методов базового класса
		// first initialization
		protected override void Init() {
			if (Application.isPlaying && DEShouse.xmas) {
				// setup touch event
				OnTouchEvent += OnTouch;

				// setup status event
				GetStatus().SetEnum<DESxmasPlayStatus>().OnStatusEvent += OnStatus;

				// setup sprite enum
				if (defaultSprite) GetSprite().SetEnum<DESxmasPlayStatus>();

				// setup audio end event
				GetAudio().OnEndEvent += OnEnd;

				// With touchIdleOnly false, a 0.3 second timer also returns to idle, so touches
				// reopen well before the sound ends; the audio end event still resets too.
				if (!touchIdleOnly)
					// setup invoke end event
					GetInvoke().SetDelay(0.3f).OnEndEvent += OnEnd;
			}
		}
#endregion

#region События
#region Статус изменён
		// status changed
		void OnStatus(DESevent eventObject) {
			// текущий статус
			DESxmasPlayStatus status = GetStatus().GetValue<DESxmasPlayStatus>();

			// Sprite frames are indexed by the same enum as status, so idle and play each need a
			// matching sprite.
			if (defaultSprite) GetSprite().SetDisplay(status);

			// play sound
			if (DESxmasPlayStatus.play.Equals(status)) GetAudio().SetRandom().SetPlay();
		}
#endregion

#region Нажатие на спрайт
		// on touch
		void OnTouch(DESevent eventObject) {
			// текущий статус == ожидание?
			if (GetStatus().IsValue(DESxmasPlayStatus.idle)) {
				// статус = проигрывание
				GetStatus().SetValue(DESxmasPlayStatus.play);

				// Started after the status change, so the 0.3 second delay counts from the touch.
				if (!touchIdleOnly) GetInvoke().SetStart();
			}
		}
#endregion

#region Проигрывание звука закончено
		// on end
		void OnEnd(DESevent eventObject) {
			// статус = ожидание
			GetStatus().SetValue(DESxmasPlayStatus.idle);
		}
#endregion
#endregion
	}

}
