/*
 * Swings the cat's tail by Z rotation in response to audio: plugin values set a rotation target
 * scaled by rotFactor, a high null reading sends it to 2, and the idle status returns it to 0,
 * each time restarting the same 2-second QuartOut tween.
 */
using UnityEngine;

using landaRia.Utilities;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Audio;

namespace landaRia.Project.Living
{
	public class DEScatTail : DESfigureAnim
	{
		private DEStweenCalcFloat rotCalc;

		public float rotFactor;

		private static DESeasingMethod easingQuartOut;

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnHideEvent += OnHide;

			rotCalc = DEStweenListen.Target(DEStweenValue.rotZ, 1.00F, true);
			GetTween().SetTrans("cat_tail").SetProp(2.00F).
				SetEase(easingQuartOut == null ? (easingQuartOut = new DESeasingMethod(DESeasing.QuartOut)) : easingQuartOut).
				SetListen(rotCalc);

			GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
			GetFigure().GetAudio().GetPlugin<DESpluginMidi>().OnNullEvent += OnNull;
		}

		private void OnStatus(DESevent eventObject)
		{
			if(GetStatus().IsValue(DEScatStatus.idle))
			{
				rotCalc.SetTarget().SetValue(0.00F);

				GetTween().SetStart();
			}
		}

		private void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
		}

		private void OnValue(DESevent<DESplugin> eventObject)
		{
			// About 30% of values are dropped so the tail does not react to every one.
			if(Random.value <= 0.30F)
			{
				return;
			}

			float val = eventObject.target.GetValue();
			// Lower values swing further: val 0.2 gives 0.8 × rotFactor, while val 0.9 gives 0.1,
			// which is clamped up to 0.45 × rotFactor.
			float rot = Mathf.Clamp(1.00F - val, 0.45F, 1.00F) * rotFactor;

			rotCalc.SetTarget().SetValue(rot);

			GetTween().SetStart();
		}

		private void OnNull(DESevent<DESpluginMidi> eventObject)
		{
			if(eventObject.target.GetNull() < 0.30F)
			{
				return;
			}

			// Fixed target, not scaled by rotFactor.
			rotCalc.SetTarget().SetValue(2.00F);

			GetTween().SetStart();
		}
	}
}
