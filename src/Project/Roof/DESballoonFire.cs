/*
 * Drives a balloon's burner from the shared status. While the status is fire, both burner sprites
 * show and a repeating tween rocks the flame and flickers the light; any other status hides them
 * and pauses the tween. Init builds the tween once, and OnStatus only starts or pauses it.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project.Roof
{
	/// <seealso cref="landaRia.Project.Roof.DESfigureAnim" />
	public class DESballoonFire : DESfigureAnim
	{
		private enum DESballoonSprites
		{
			balloon_light,
			balloon_fire
		}

		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			// The sprites start hidden, so nothing burns until the first fire status arrives.
			this.GetSprite().SetEnum<DESballoonSprites>().SetHide();
			// Three phases of 0.2, 0.5 and 0.3 seconds move the fire sprite's Z rotation to -20,
			// 20 and -20. In each phase the light's alpha runs between 0.5 and 1.
			this.GetTween().SetRepeat(-1).SetState(10f).SetTime(1f).SetRepeat(-1).SetProp().SetDuration(0.2f).SetLoop(0f).SetTrans("balloon_fire").SetListen(new iDEStweenCalc[] { DEStweenListen.Target(DEStweenValue.rotZ, -20f) }).SetTrans("balloon_light").SetListen(new iDEStweenCalc[] { DEStweenListen.Alpha(0.5f, 1f) }).SetProp().SetDuration(0.5f).SetLoop(0f).SetTrans("balloon_fire").SetListen(new iDEStweenCalc[] { DEStweenListen.Target(DEStweenValue.rotZ, 20f) }).SetTrans("balloon_light").SetListen(new iDEStweenCalc[] { DEStweenListen.Alpha(0.5f, 1f) }).SetProp().SetDuration(0.3f).SetLoop(0f).SetTrans("balloon_fire").SetListen(new iDEStweenCalc[] { DEStweenListen.Target(DEStweenValue.rotZ, -20f) }).SetTrans("balloon_light").SetListen(new iDEStweenCalc[] { DEStweenListen.Alpha(0.5f, 1f) });
		}

		/// <param name="eventObject">The event object.</param>
		private void OnStatus(DESevent eventObject)
		{
			if (this.GetStatus().IsValue(DESballoonStatus.fire) == true)
			{
				this.GetSprite().SetEnum<DESballoonSprites>().SetDisplay(DESballoonSprites.balloon_fire, DESballoonSprites.balloon_light);
				this.GetTween().SetStart();
				return;
			}
			// Any status other than fire, not only idle, puts the burner out.
			this.GetSprite().SetEnum<DESballoonSprites>().SetHide();
			this.GetTween().SetPause();
		}
	}
}
