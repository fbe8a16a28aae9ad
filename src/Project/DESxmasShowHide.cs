using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project {
	/// <summary>
	/// Touch moves hide to show, otherwise to the next status; any status but idle plays the track
	/// with the same enum value.
	/// </summary>
	public class DESxmasShowHide : DESxmas {
#region Builder
		public DESxmasShowHide() {
		}
#endregion

#region Реализация методов базового класса
		// first initialization
		protected override void Init() {
			if (Application.isPlaying && DEShouse.xmas) {
				// setup touch event
				OnTouchEvent += OnTouch;

				// setup status event
				GetStatus().SetEnum<DESxmasShowHideStatus>().OnStatusEvent += OnStatus;

				// setup sprite enum
				GetSprite().SetEnum<DESxmasShowHideStatus>();
			}
		}
#endregion

#region События
#region Статус изменён
		// status changed
		void OnStatus(DESevent eventObject) {
			// текущий статус
			DESxmasShowHideStatus status = GetStatus().GetValue<DESxmasShowHideStatus>();

			// Requires one sprite per status value: idle, hide and show.
			GetSprite().SetDisplay(status);

			// статус не ожидание?
			if (!DESxmasShowHideStatus.idle.Equals(status)) GetAudio().SetTrack(status).SetPlay();
		}
#endregion

#region Нажатие на спрайт
		// on touch
		void OnTouch(DESevent eventObject) {
			// текущий статус == скрытие?
			if (GetStatus().IsValue(DESxmasShowHideStatus.hide)) {
				// статус = показывание
				GetStatus().SetValue(DESxmasShowHideStatus.show);
			} else {
				// статус = следующий
				GetStatus().SetNext();
			}
		}
#endregion
#endregion
	}

}
