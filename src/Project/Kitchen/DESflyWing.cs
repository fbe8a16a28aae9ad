/*
 * Flaps the fly's two wings with two timelines, one for each wing transform. Each timeline holds a
 * starting angle, swings back and forth through a repeated loop, and then returns. Only the play
 * status starts the tween, and hiding pauses it. Other statuses, idle included, leave it running.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
	/*
	============================================================================
	DESflyWing class
	============================================================================
	*/

	public class DESflyWing : DESfigureAnim
	{
		/*
		====================
		Init
		====================
		*/

		protected override void Init()
		{
			//	Set events.

			GetStatus().OnStatusEvent += OnStatus;
			// Without this pause the wings would keep flapping while the figure is hidden.
			GetFigure().OnHideEvent += OnHide;

			//	Tween.

			GetTween()
				//	Make a looping tween out of two timelines.
				.SetTime()
					.SetTrans("fly_wingL")
					.SetProp(2f)
						.SetListen(DEStweenListen
							.Target(DEStweenValue.rotZ, 5f, 0f))
					.SetProp(0.1f)
						.SetRepeat(3)
						.SetLoop(0.25f)
							.SetListen(DEStweenListen
								.Target(DEStweenValue.rotZ, -20f, 5f))
					.SetProp(2f)
						.SetListen(DEStweenListen
							.Target(DEStweenValue.rotZ, 0f, 5f))
				.SetTime()
					.SetTrans("fly_wingR")
					.SetProp(2f)
						.SetListen(DEStweenListen
							.Target(DEStweenValue.rotZ, -10f, 0f))
					.SetProp(0.1f)
						.SetRepeat(3)
						.SetLoop(0.25f)
							.SetListen(DEStweenListen
								.Target(DEStweenValue.rotZ, 50f, -10f))
					.SetProp(2f)
						.SetListen(DEStweenListen
							.Target(DEStweenValue.rotZ, 0f, -10f));
		}

		/*
		====================
		OnEvent
		====================
		*/

		private void OnStatus(DESevent eventObject)
		{
			// Only play is handled, so there is no matching branch that stops the flapping.
			switch (GetStatus().GetValue<DESflyStatus>())
			{
				case DESflyStatus.play:
					GetTween().SetStart();
					break;
			}
		}

		private void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
		}
	}
}
