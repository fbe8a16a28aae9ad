/*
 * Makes the poster arm follow the poster's status. On play the arm sprite fades in over 0.06 and a
 * repeating tween registered under state 10 rocks its Z rotation between -10 and 10. On idle it
 * fades out over 0.1 and the tween pauses. Hiding the figure resets the sprite enum and hides the
 * sprite.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Audio;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	using UnityEngine;

	public class DESposterArm : DESfigureAnim
	{
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnHideEvent += OnHide;

			GetTween().SetState(10f)
				.SetProp(1f).SetRepeat().SetLoop(0f)
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Target(DEStweenValue.rotZ, -10f, 10f)});
		}
		void OnStatus(DESevent eventObject)
		{
			DESposterStatus status = GetStatus().GetValue<DESposterStatus>();
			switch (status)
			{
				case DESposterStatus.idle:
					GetSprite().SetFadeOut(0.1f);
					GetTween().SetPause(); break;
				case DESposterStatus.play:
					GetSprite().SetFadeIn(0.06f, DESposterArmSprites.poster_arm);
					// Index 0 is selected before starting.
					GetTween().SetSelect(0).SetStart(); break;
			}
		}
		void OnHide(DESevent eventObject)
		{
			GetSprite().SetEnum<DESposterArmSprites>().SetHide();
		}

		enum DESposterArmSprites
		{
			poster_arm,
		}
	}
}
