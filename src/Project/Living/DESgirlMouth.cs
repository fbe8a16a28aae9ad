/*
 * Animates the girl's mouth from the level reported by the parent figure's audio plugin. While
 * singing, each value shows the open sprite and starts a two-step vertical scale tween, and its
 * second target is recomputed from that level. In any other status it shows the whistle sprite and
 * plays a short shrink-and-return scale tween. A MIDI null event of 0.2 or more pauses the tween
 * and closes the mouth. The idle status also shows the closed sprite, and hiding the figure pauses
 * the tween.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project.Living
{
    public class DESgirlMouth : DESfigureAnim
	{
        private enum DESgirlMouthSprites
        {
            closed,
            open,
            whistle
        }

        /// <summary>
        /// Shared between the tween built in Init and OnValue, which retargets it before each
        /// start.
        /// </summary>
        private DEStweenCalcFloat scaleCalc;
        public float scaleFactor;
        /// <summary>
        /// Read once in Init for the first open step, so a later change reaches only the computed
        /// second target in OnValue.
        /// </summary>
        public float scaleMinimum;

        protected override void Init()
        {
            GetSprite().SetEnum<DESgirlMouthSprites>();
            
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnHideEvent += OnHide;

            scaleCalc = DEStweenListen.Target(DEStweenValue.scaleY, 1f, true);

            // Open state: squash to scaleMinimum in 0.1 s, then grow to scaleCalc's target in 0.1
            // s. Whistle state: shrink to 0.9 uniform scale and return to 1, also 0.1 s per step.
            // All steps use QuartOut easing.
            GetTween().SetState(DESgirlMouthSprites.open).SetTrans("girl_mouthOpen").SetProp(0.1f).SetEase(new DESeasingMethod(DESeasing.QuartOut)).
                SetListen(DEStweenListen.Target(DEStweenValue.scaleY, scaleMinimum, true)).
                SetProp(0.1f).SetEase(new DESeasingMethod(DESeasing.QuartOut)).SetListen(scaleCalc).
                SetState(DESgirlMouthSprites.whistle).SetTrans("girl_mouthWhistle").SetProp(0.1f).SetEase(new DESeasingMethod(DESeasing.QuartOut)).
                SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one * 0.9f, true)).
                SetProp(0.1f).SetEase(new DESeasingMethod(DESeasing.QuartOut)).
                SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one, true));

            // The handlers are attached to the parent figure's audio, which plays the sing and
            // whistle tracks.
            GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
            GetFigure().GetAudio().GetPlugin<DESpluginMidi>().OnNullEvent += OnNull;
        }

        private void OnStatus(DESevent eventObject)
        {
            switch (GetStatus().GetValue<DESgirlStatus>())
            {
                case DESgirlStatus.idle:
                    GetSprite().SetDisplay(DESgirlMouthSprites.closed);
                    break;
            }
        }

        private void OnHide(DESevent eventObject)
        {
            GetTween().SetPause();
        }

        private void OnValue(DESevent<DESplugin> eventObject)
        {
            float scaleValue = eventObject.target.GetValue();

            if (GetStatus().IsValue(DESgirlStatus.sing))
            {
                GetSprite().SetDisplay(DESgirlMouthSprites.open);
                // The level is clamped to 0.5..1, so the target lies between scaleMinimum +
                // 0.5·scaleFactor and scaleMinimum + scaleFactor. For example, a value of 0.3 with
                // factor 0.4 and minimum 0.6 gives 0.5·0.4 + 0.6 = 0.8.
                float scaleNormal = Mathf.Clamp(scaleValue, 0.5f, 1f) * scaleFactor + scaleMinimum;
                // Set before SetStart, so the second step of this run grows to the new target.
                scaleCalc.SetTarget().SetValue(scaleNormal);
                GetTween().SetSelect(DESgirlMouthSprites.open).SetStart();
            }
            else
            {
                GetSprite().SetDisplay(DESgirlMouthSprites.whistle);
                GetTween().SetSelect(DESgirlMouthSprites.whistle).SetStart();
            }
        }

        private void OnNull(DESevent<DESpluginMidi> eventObject)
        {
            // Null values below 0.2 are ignored, so the mouth keeps its current sprite and tween.
            if (eventObject.target.GetNull() < 0.2f) return;
            GetTween().SetPause();
            GetSprite().SetDisplay(DESgirlMouthSprites.closed);
        }
    }
}
