/*
 * Toggles the dresser's stage sprite: a touch while idle advances the status, any status other
 * than idle shows the sprite and idle hides it.
 */
using UnityEngine;

using landaRia.Utilities.Events;

namespace landaRia.Project.Living
{
	public class DESdresser : DESfigure
	{
		private enum DESdresserSprites
		{
			dresser_stage
		}

		protected override void Init()
		{
			OnTouchEvent += OnTouch;

			GetStatus().SetEnum<DESdresserStatus>().OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESdresserSprites>();

			OnShowEvent += OnShow;
			OnHideEvent += OnHide;
		}

		private void OnStatus(DESevent eventObject)
		{
			DESdresserStatus value = GetStatus().GetValue<DESdresserStatus>();
			switch(value)
			{
				case DESdresserStatus.idle:
					{
						GetSprite().SetHide();
					}
					break;
				default:
					{
						GetSprite().SetShow();
					}
					break;
			}
		}

		private void OnTouch(DESevent eventObject)
		{
			if(GetStatus().IsValue(DESdresserStatus.idle))
			{
				// SetNext moves off idle; touches outside idle are ignored.
				GetStatus().SetNext();
			}
		}

		private void OnShow(DESevent eventObject)
		{
			// Showing the figure hides the sprite and hiding the figure shows it, regardless of
			// the status.
			GetSprite().SetHide();
		}

		private void OnHide(DESevent eventObject)
		{
			GetSprite().SetShow();
		}
	}
}
