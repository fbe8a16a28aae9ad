/*
 * Cycles a sky background from sunrise to day, sunset, night and back on each touch, fading in the
 * next sprite with a sound, and shows day whenever the status becomes idle. Touches are ignored
 * while the status is idle, blind or restore, while a fade is still running, or when the touched
 * object is named anything other than "# touch blind".
 */
using landaRia.Utilities.Events;
using UnityEngine;

namespace landaRia.Project.Roof
{
	/// <seealso cref="landaRia.Project.Roof.DESfigureAnim" />
	public class DESballoonHeaven : DESfigureAnim
	{
		public enum DESballoonSprites
		{
			skyRightBackSunrise,
			skyRightBackDay,
			skyRightBackSunset,
			skyRightBackNight
		}

		protected override void Init()
		{
			this.GetFigure().OnTouchEvent += this.OnTouch;
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetSprite().SetEnum<DESballoonSprites>();
		}

		/// <param name="eventObject">The event object.</param>
		private void OnStatus(DESevent eventObject)
		{
			if (this.GetStatus().IsValue(DESballoonStatus.idle) == true)
			{
				this.GetSprite().SetDisplay(DESballoonSprites.skyRightBackDay);
			}
		}

		/// <param name="eventObject">The event object.</param>
		private void OnTouch(DESevent eventObject)
		{
			if (this.GetFigure().GetStatus().IsValue(DESballoonStatus.idle) == true || this.GetFigure().GetStatus().IsValue(DESballoonStatus.blind) == true || this.GetFigure().GetStatus().IsValue(DESballoonStatus.restore) == true)
			{
				return;
			}
			Transform touchTransform = this.GetFigure().GetTouch()?.transform;
			// A null touch object passes this check, so only a hit on a differently named object
			// is rejected.
			if (touchTransform != null && touchTransform.name != "# touch blind")
			{
				return;
			}
			if (this.GetSprite().IsFading() == true)
			{
				return;
			}
			// An empty display, as before any sprite has been shown, is treated like sunrise and
			// moves on to day.
			if (this.GetSprite().IsDisplay(DESballoonSprites.skyRightBackSunrise) == true || this.GetSprite().GetDisplay().Count == 0)
			{
				this.SetSky(DESballoonSprites.skyRightBackDay);
				return;
			}
			if (this.GetSprite().IsDisplay(DESballoonSprites.skyRightBackDay) == true)
			{
				this.SetSky(DESballoonSprites.skyRightBackSunset);
				return;
			}
			if (this.GetSprite().IsDisplay(DESballoonSprites.skyRightBackSunset) == true)
			{
				this.SetSky(DESballoonSprites.skyRightBackNight);
				return;
			}
			if (this.GetSprite().IsDisplay(DESballoonSprites.skyRightBackNight) == true)
			{
				this.SetSky(DESballoonSprites.skyRightBackSunrise);
			}
		}

		/// <param name="balloonSprites">The balloon sprites.</param>
		private void SetSky(DESballoonSprites balloonSprites)
		{
			// The sound plays once for every sky change.
			this.GetSprite().SetFadeIn(0.8f, balloonSprites);
			this.GetAudio().SetPlay();
			foreach (MeshRenderer current in this.GetSprite().GetRenderer())
			{
				// The new sky gets sorting order 2 and every other renderer gets 1, so the fading
				// sprite draws above the one it replaces. The match compares renderer names with
				// the enum member names, so the two must be identical.
				current.sortingOrder = ((current.name != balloonSprites.ToString()) ? 1 : 2);
			}
		}
	}
}
