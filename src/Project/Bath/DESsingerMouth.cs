/*
 * Moves the singer's mouth in time with the audio plugin. Each value event opens the mouth and
 * restarts a two-step vertical-scale tween, and the second target follows the current volume. A
 * long enough null value, a hide, or the idle status pauses the tween or closes the mouth.
 * scaleCalc is the listener that Init and OnValue share.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DESsingerMouth : DESfigureAnim
	{
		// Private Types

		private enum DESsingerMouthSprites
		{

			singer_mouthClosed,
			singer_mouthOpen
		}


		// Private Properties

		private DEStweenCalcFloat scaleCalc;


		// Public Properties

		public float scaleFactor;
		public float scaleMinimum;


		// Protected Methods

		protected override void Init()
		{
			GetFigure().GetStatus().OnStatusEvent += OnStatus;

			GetSprite().SetEnum<DESsingerMouthSprites>();

			GetFigure().OnHideEvent += OnHide;

			GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
			GetFigure().GetAudio().GetPlugin<DESpluginMidi>().OnNullEvent += OnNull;

			// This is kept as a field so OnValue can retarget the second tween step. Its initial
			// target of 1 is replaced on every value event.
			scaleCalc = DEStweenListen.Target(DEStweenValue.scaleY, 1, true);

			// The first step targets scaleMinimum with QuartOut easing, and the second targets
			// scaleCalc with CircOut. scaleMinimum is read once, here in Init.
			GetTween().SetTrans("singer_mouthOpen")
					  .SetProp(0.06f)
					  .SetEase(DESeasing.QuartOut)
					  .SetListen(DEStweenListen.Target(DEStweenValue.scaleY, scaleMinimum, true))
					  .SetProp(0.1f)
					  .SetEase(DESeasing.CircOut)
					  .SetListen(scaleCalc);
		}


		// Private Methods

		private void OnStatus(DESevent eventObject)
		{
			DESsingerStatus singerStatus = GetStatus().GetValue<DESsingerStatus>();

			if (singerStatus == DESsingerStatus.idle)
			{
				GetSprite().SetDisplay(DESsingerMouthSprites.singer_mouthClosed);
			}
		}


		private void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
		}


		private void OnValue(DESevent<DESplugin> eventObject)
		{
			GetSprite().SetDisplay(DESsingerMouthSprites.singer_mouthOpen);

		    // Volume is clamped to 0.4 to 1. With scaleFactor 1 and scaleMinimum 0.2 the target
		    // runs from 0.6 to 1.2, and a volume of 0.1 still gives 0.6.
		    float volume = Mathf.Clamp(eventObject.target.GetValue(), 0.4f, 1);
			float mouthScale = volume * scaleFactor + scaleMinimum; 

			scaleCalc.SetTarget().SetValue(mouthScale);
			GetTween().SetStart();
		}


		private void OnNull(DESevent<DESpluginMidi> eventObject)
		{
			// Values below 0.17 return early, so only a null value of at least 0.17 pauses the
			// tween and closes the mouth.
			if (eventObject.target.GetNull() < 0.17f) return;

			GetTween().SetPause();
			GetSprite().SetDisplay(DESsingerMouthSprites.singer_mouthClosed);
		}
	}
}
