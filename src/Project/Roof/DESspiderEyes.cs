/*
 * Blinks the spider's eyes while the parent figure is shown. A queued invoke waits 2 to 3 seconds
 * carrying closed, then 0.2 seconds carrying open, and each delay end displays the value it
 * carries. Hiding shows closed and pauses the invoke.
 */
using UnityEngine;

using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public class DESspiderEyes : DESfigureAnim 
	{
		enum DESspiderEyesSprites { open, closed }




		protected override void Init()
		{
			GetSprite().SetEnum<DESspiderEyesSprites>();

			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			GetInvoke()
				.SetQueue(-1)
				.SetRandom(2.0f, 3.0f, DESspiderEyesSprites.closed)
				.SetDelay(0.2f, DESspiderEyesSprites.open)
				.OnDelayEvent += OnDelay;
		}


		void OnShow(DESevent eventObject)
		{
			GetInvoke().SetTrigger(DESspiderEyesSprites.open).SetStart();
		}


		void OnHide(DESevent eventObject)
		{
			GetInvoke().SetTrigger(DESspiderEyesSprites.closed).SetPause();
		}


		void OnDelay(DESevent<DESinvoke> eventObject)
		{
			// The sprite comes from the value attached to the invoke entry that just fired, so the
			// same handler serves both the closed and the open step.
			GetSprite().SetDisplay(eventObject.target.GetValue());
		}
	}

}
