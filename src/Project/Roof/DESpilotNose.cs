/*
 * While the figure is shown, a repeating timer with random delays from 9 to 21 seconds starts a
 * swing coroutine on the nose transform with a random angle, amount and duration. Hiding pauses
 * both the timer and any swing in progress.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using UnityEngine;

	public class DESpilotNose : DESfigureAnim
	{
		Transform pilotNose;

		protected override void Init()
		{
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			GetInvoke().SetRandom(9f, 21f).SetRepeat().OnDelayEvent += OnDelay;
			pilotNose = GetTrans();
		}

		void OnShow(DESevent eventObject)
		{
			GetInvoke().SetStart();
		}
		void OnHide(DESevent eventObject)
		{
			GetInvoke().SetPause();
			GetCoroutine().SetPause();
		}
		
		void OnDelay(DESevent eventObject)
		{
			// Each swing draws fresh values: angle 50..110, amount 2..7 and duration 0.2..1.25.
			float angle = Random.Range(50f, 110f);
			float amount = Random.Range(2f, 7f);
			float duration = Random.Range(0.2f, 1.25f);
			GetCoroutine().SetYield(DESroutine.Swing(DESroutineType.Duration, pilotNose, amount, angle, duration)).SetStart();
		}
	}
}
