/*
 * Animates the stove flame as four sprite layers whose alpha is tweened. Init hides the sprites
 * and builds a loop state that flickers the layers and a hide state that fades them out. SetFire
 * either shows the sprites and starts loop, or starts hide. OnExit chains the two: when loop
 * exits, hide starts, and when hide exits, the sprites are hidden. Hiding the figure pauses the
 * tween and hides the sprites at once.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
	public class DESstoveFire : DESfigureAnim
	{
		/// <summary>
		/// SetEnum registers this enum with the sprite helper, and SetTrans takes its members to
		/// select each layer.
		/// </summary>
		private enum DESstoveSprites
		{
			stove_fireMiddleEmber,
			stove_fireTop,
			stove_fireMiddle,
			stove_fireBottom
		}
		protected override void Init()
		{
			GetSprite().SetEnum<DESstoveSprites>().SetHide();
			GetFigure().OnHideEvent += OnHide;

			// In the hide state, stove_fireMiddleEmber is first set to alpha 1 and then faded to 0
			// with SetProp(5f). That is longer than the SetProp(1f) used for the other layers, so
			// the ember lingers after them.
			GetTween().SetState(DEStweenNames.loop)
					.SetTime().SetRepeat(3)

					.SetTrans(DESstoveSprites.stove_fireMiddle).SetProp(0.6f)
					.SetListen(DEStweenListen.Alpha(0f, 0.8f))
					.SetProp(0.25f)
					.SetListen(DEStweenListen.Alpha(0.8f, 0f))

					.SetTime().SetRepeat(3)
					.SetTrans(DESstoveSprites.stove_fireMiddleEmber).SetProp(0.2f)
					.SetLoop(0)
					.SetListen(DEStweenListen.Alpha(0.5f, 1f))
					.SetProp(0.5f)
					.SetLoop(0)
					.SetListen(DEStweenListen.Alpha(0.5f, 1f))
					.SetProp(0.3f)
					.SetLoop(0)
					.SetListen(DEStweenListen.Alpha(0.5f, 1f))

					.SetTime().SetRepeat(5)
					.SetProp(0.7f)
					.SetLoop(0)
					.SetTrans(DESstoveSprites.stove_fireTop)
					.SetListen(DEStweenListen.Alpha(0.2f, 0.9f))
					.SetTrans(DESstoveSprites.stove_fireBottom)
					.SetListen(DEStweenListen.Alpha(0.2f, 0.9f))
					.SetProp(1.3f)
					.SetLoop(0)
					.SetTrans(DESstoveSprites.stove_fireTop)
					.SetListen(DEStweenListen.Alpha(0.7f, 1f))
					.SetTrans(DESstoveSprites.stove_fireBottom)
					.SetListen(DEStweenListen.Alpha(0.7f, 1f))

					.SetState(DEStweenNames.hide)
					.SetTime().SetProp(1f)
					.SetTrans(DESstoveSprites.stove_fireMiddle)
					.SetListen(DEStweenListen.Alpha(0f))
					.SetTime().SetProp(0.5f)
					.SetTrans(DESstoveSprites.stove_fireMiddleEmber)
					.SetListen(DEStweenListen.Alpha(1f))
					.SetProp(5f).SetListen(DEStweenListen.Alpha(0f))
					.SetTime().SetProp(1f)
					.SetTrans(DESstoveSprites.stove_fireTop)
					.SetListen(DEStweenListen.Alpha(0f))
					.SetTrans(DESstoveSprites.stove_fireBottom)
					.SetListen(DEStweenListen.Alpha(0f))
					.OnExitEvent += OnExit;
		}

		public void SetFire(bool fireStatus)
		{
			if(fireStatus)
			{
				GetSprite().SetShow();
				GetTween().SetSelect(DEStweenNames.loop).SetStart();
			}
			else
			{
				// Turning the fire off goes through the hide state rather than hiding the sprites
				// directly, so OnExit hides them only after the fade.
				GetTween().SetSelect(DEStweenNames.hide).SetStart();
			}
		}

		private void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
			GetSprite().SetHide();
		}

		private void OnExit(DESreferer<DEStween, DEStweenData> eventObject)
		{
			if(eventObject.referer.IsState(DEStweenNames.loop))
			{
				// Starting hide here makes a lit fire fade out by itself once loop exits, without
				// a SetFire(false) call.
				GetTween().SetSelect(DEStweenNames.hide).SetStart();
			}
			else if(eventObject.referer.IsState(DEStweenNames.hide))
			{
				GetSprite().SetHide();
			}
		}
	}
}
