/*
 * Shows the window glass sprite for the current window status, fading to glassA, glassB or glassC
 * for idle, step01 and step02. When DEShouse.xmas is set, the xmas sprite is displayed instead and
 * status changes are ignored. Hiding the figure resets the display to the same starting sprite
 * Init chose.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public class DESwindowGlass : DESfigureAnim
	{
		private enum DESwindowSprites
		{
			window_glassA,
			window_glassB,
			window_glassC,
			window_glass_xmas
		}
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnHideEvent += OnHide;
			GetSprite().SetEnum<DESwindowSprites>();

			if (DEShouse.xmas)
				GetSprite().SetDisplay(DESwindowSprites.window_glass_xmas);
			else
				GetSprite().SetDisplay(DESwindowSprites.window_glassA);
		}

		private void OnStatus(DESevent eventObject)
		{
			// The xmas check is repeated here so that the status fades cannot replace the xmas
			// sprite.
			if (!DEShouse.xmas)
			{
				DESwindowStatus status = GetStatus().GetValue<DESwindowStatus>();

				if (status == DESwindowStatus.idle)
				{
					GetSprite().SetFadeIn(0.5f, DESwindowSprites.window_glassA);
				}
				else if (status == DESwindowStatus.step01)
				{
					GetSprite().SetFadeIn(0.5f, DESwindowSprites.window_glassB);
				}
				else if (status == DESwindowStatus.step02)
				{
					GetSprite().SetFadeIn(0.5f, DESwindowSprites.window_glassC);
				}
			}
		}

		private void OnHide(DESevent eventObject)
		{
			if (DEShouse.xmas)
				GetSprite().SetDisplay(DESwindowSprites.window_glass_xmas);
			else
				GetSprite().SetDisplay(DESwindowSprites.window_glassA);
		}
	}
}
