namespace landaRia.Project.Living {
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	/// <summary>
	/// <c>DESpicture</c> controls tapping on the teacup picture.
	/// </summary>
	public class DESpicture : DESfigure {
		/// <summary>
		/// Determines which sprites are showed on day and night.
		/// </summary>
		private enum DESpictureSprites {
			/// <summary>
			/// Names must match the sprite names; day and night each show a picture and its head
			/// accessories.
			/// </summary>
			day, night, day_headAccessoires, night_headAccessoires
		}
		/// <summary>
		/// Sets which sprite is visible for the transition image.
		/// </summary>
		private enum DESpictureTransSprites {
			picture_skyIdle, picture_skyDay, picture_skyNight
		}
		/// <summary>
		/// Configures this object at initialisation.
		/// </summary>
		protected override void Init() {
			OnTouchEvent += OnTouch;
			GetStatus().
				SetEnum<DESpictureStatus>().
					OnStatusEvent += OnStatus;
			GetSprite().
				SetEnum<DESpictureSprites>().
				SetDisplay(
					DESpictureSprites.day,
					DESpictureSprites.day_headAccessoires
				);
			GetSprite(DESmanagerNames.fading).
				SetEnum<DESpictureTransSprites>();
			OnHideEvent  += OnHide;
		}
		/// <summary>
		/// Reacts on change of day and night status.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnStatus(DESevent eventObject) {
			DESpictureStatus statusType = GetStatus().GetValue<DESpictureStatus>();
			// The status runs idle, show, day, night, then back to idle when touched.
			if(statusType == DESpictureStatus.idle) {
				GetAudio().
					SetStop();
				GetSprite().
					SetDisplay(
						DESpictureSprites.day,
						DESpictureSprites.day_headAccessoires
					);
				GetSprite(DESmanagerNames.fading).
					SetFadeIn(0.3f, DESpictureTransSprites.picture_skyIdle);
			} else if(statusType == DESpictureStatus.show) {
				// Show plays track 2 once and unsynced; day then loops track 0 synced to the music
				// plugins.
				GetAudio().
					SetSync(false);
				GetAudio().GetSource().
					loop = false;
				GetAudio().
					SetTrack(2).SetPlay();
				GetSprite(DESmanagerNames.fading).
					SetFadeIn(0.3f, DESpictureTransSprites.picture_skyDay);
			} else if(statusType == DESpictureStatus.day) {
				GetAudio().
					SetSync(true);
				GetAudio().GetSource().
					loop = true;
				GetAudio().
					SetTrack(0).SetPlay();
			} else if(statusType == DESpictureStatus.night) {
				GetAudio().
					SetTrack(1).SetPlay();
				GetSprite().
					SetDisplay(
						DESpictureSprites.night,
						DESpictureSprites.night_headAccessoires
					);
				GetSprite(DESmanagerNames.fading).
					SetFadeIn(1f, DESpictureTransSprites.picture_skyNight);
			}
		}
		/// <summary>
		/// Switches sun and moon according to time of day.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnTouch(DESevent eventObject) {
			// Touches are ignored during show and while a sky fade runs, so no step can be
			// skipped.
			if(
				!GetStatus().IsValue(DESpictureStatus.show) &&
				!GetSprite(DESmanagerNames.fading).IsFading()
			) {
				GetStatus().SetNext();
			}
		}
		/// <summary>
		/// Resets sprites to day on hide.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnHide(DESevent eventObject) {
			GetSprite().
				SetDisplay(
					DESpictureSprites.day,
					DESpictureSprites.day_headAccessoires
				);
			// Alpha 1 on the idle sky resets it at once, with no fade, for the next showing.
			GetSprite(DESmanagerNames.fading).
				SetAlpha(1f, DESpictureTransSprites.picture_skyIdle);
		}
	}
}
