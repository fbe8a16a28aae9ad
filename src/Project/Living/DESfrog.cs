/*
 * A touchable frog that jumps when touched while sitting. Touches are counted, and when the count
 * reaches a limit the jump is a high one, after which a new random limit is chosen. Other touches
 * give a normal jump. The status value it sets is what the jump, eye and spring parts react to.
 */
using UnityEngine;
using landaRia.Utilities.Events;

namespace landaRia.Project.Living
{
	public class DESfrog : DESfigure
	{
		private enum DESfrogSprites { sit, jump }

		/// <summary>
		/// Touches counted since the last high jump; only touches while idle count.
		/// </summary>
		private float jumpCount;
		/// <summary>
		/// Starts at 3, so the third touch gives the first high jump.
		/// </summary>
		private float jumpMax = 3;

		#region
		/* PUBLIC */

		public DESfrog()
		{

		}

		protected override void Init()
		{
			// get figure

			OnTouchEvent += OnTouch;

			// get status

			GetStatus().SetEnum <DESfrogStatus>().OnStatusEvent += OnStatus;

			// get frog sprites

			GetSprite()
			.SetEnum <DESfrogSprites>();
		}

		#endregion
		/* PRIVATE */

		private void OnStatus(DESevent eventObject)
		{
			DESfrogStatus value = GetStatus().GetValue <DESfrogStatus>();

			if (value == DESfrogStatus.idle)
			{
				GetSprite().SetDisplay(DESfrogSprites.sit);
			}
			else
			{
				// play audio

				GetAudio().SetPlay();

				// set sprite

				GetSprite().SetDisplay(DESfrogSprites.jump);
			}
		}

		private void OnTouch(DESevent eventObject)
		{
			DESfrogStatus value = GetStatus().GetValue <DESfrogStatus>();

			if (value == DESfrogStatus.idle)
			{
				jumpCount ++;

				if (jumpCount >= jumpMax)
				{
					// Int Random.Range excludes the upper bound, so the next high jump comes after
					// 4 to 7 touches.
					jumpMax = Random.Range(4, 8);
					jumpCount = 0;

					GetStatus().SetValue(DESfrogStatus.high);
				}
				else
				{
					GetStatus().SetValue(DESfrogStatus.normal);
				}
			}
		}
	}
}
