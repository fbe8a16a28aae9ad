/*
 * Shakes the dice container while the shared dice status is play, and stops the shake when the
 * figure is switched or hidden. Init saves the container's rotation so both stop paths can put it
 * back after pausing the tween.
 */
using UnityEngine;

using landaRia.Utilities;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project
{
	public class DESdiceAll : DESfigureAnim
	{
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;

			GetFigure().OnSwitchEvent += OnSwitch;
			GetFigure().OnHideEvent += OnHide;

			// Swings the Z rotation between -20 and 20 with repeat 10 and loop 0.25, then a final
			// step settles the rotation back at 0.
			GetTween().SetTrans("diceContainer").SetProp(0.13F).SetRepeat(10).SetLoop(0.25F).
				SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -20.00F, 20.00F)).
				SetProp(0.20F).
				SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 0.00F, true));

			DEScache.Rotation(DEScacheType.save, GetTrans("diceContainer"));
		}

		private void OnStatus(DESevent eventObject)
		{
			DESdiceStatus value = GetStatus().GetValue<DESdiceStatus>();
			switch(value)
			{
				case DESdiceStatus.play:
					{
						GetTween().SetStart();
					}
					break;
			}
		}

		private void OnSwitch(DESevent eventObject)
		{
			GetTween().SetPause();

			// Pausing alone would leave the container at whatever tilt the swing had reached.
			DEScache.Rotation(DEScacheType.restore, GetTrans("diceContainer"));
		}

		private void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();

			DEScache.Rotation(DEScacheType.restore, GetTrans("diceContainer"));
		}
	}
}
