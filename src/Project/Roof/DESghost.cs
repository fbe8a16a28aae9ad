/*
 * Steps a ghost through DESghostStatus on each touch. Idle stops the audio and shows the closed
 * sprite, step01 plays track 0 and opens, and step02 plays track 1 without changing the sprite.
 * Show and hide set the closed and open sprites directly.
 */
using landaRia.Utilities.Events;

namespace landaRia.Project.Roof
{
	/// <seealso cref="landaRia.Project.Roof.DESfigure" />
	public class DESghost : DESfigure
	{
		private enum DESghostSprites
		{
			open,
			closed
		}

		protected override void Init()
		{
			this.OnTouchEvent += this.OnTouch;
			this.GetStatus().SetEnum<DESghostStatus>().OnStatusEvent += this.OnStatus;
			this.GetSprite().SetEnum<DESghostSprites>();
			this.OnShowEvent += this.OnShow;
			this.OnHideEvent += this.OnHide;
		}
		/// <param name="eventObject">The event object.</param>
		private void OnStatus(DESevent eventObject)
		{
			DESghostStatus ghostStatus = this.GetStatus().GetValue<DESghostStatus>();
			if (ghostStatus == DESghostStatus.idle)
			{
				this.GetAudio().SetStop();
				this.GetSprite().SetDisplay(DESghostSprites.closed);
				return;
			}
			if (ghostStatus == DESghostStatus.step01)
			{
				this.GetAudio().SetTrack(0).SetPlay();
				this.GetSprite().SetDisplay(DESghostSprites.open);
				return;
			}
			// Any other status leaves the sprite and the audio unchanged.
			if (ghostStatus != DESghostStatus.step02)
			{
				return;
			}
			this.GetAudio().SetTrack(1).SetPlay();
		}

		/// <param name="eventObject">The event object.</param>
		private void OnTouch(DESevent eventObject)
		{
			// Every touch advances the status, with no check on the current value.
			this.GetStatus().SetNext();
		}

		/// <param name="eventObject">The event object.</param>
		private void OnShow(DESevent eventObject)
		{
			this.GetSprite().SetDisplay(DESghostSprites.closed);
		}

		/// <param name="eventObject">The event object.</param>
		private void OnHide(DESevent eventObject)
		{
			this.GetSprite().SetDisplay(DESghostSprites.open);
		}
	}
}
