/*
 * While the luster status is trumpet, it listens to the parent figure's audio plugin values. Each
 * value sets the uniform scale of three named trumpet child transforms. DESeasing.Target with
 * linear easing computes each scale from the audio value, with 1 and that part's own random peak
 * as endpoints. Leaving trumpet unsubscribes and hides the sprites.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Living
{
    public class DESlusterTrumpet : DESfigureAnim
	{
        private Transform spriteLeft;
        private Transform spriteMiddle;
        private Transform spriteRight;

        private float scaleLeft;
        private float scaleMiddle;
        private float scaleRight;

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetSprite().SetTrans(transform);
            // Looked up once in Init; OnValue writes these transforms directly on every value
            // event.
            spriteLeft = GetTrans("luster_trumpetL");
            spriteMiddle = GetTrans("luster_trumpetM");
            spriteRight = GetTrans("luster_trumpetR");
        }

		private void OnStatus(DESevent eventObject)
		{
            if (GetStatus().IsValue(DESlusterStatus.trumpet))
            {
                // The handler is attached only while trumpet is active, so the other luster
                // statuses' audio does not resize these parts.
                GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
                GetSprite().SetShow();
                // The side peaks fall in 0.95..1.08 and the middle in 1.1..1.2, so the middle peak
                // is always the largest, since 1.1 is above 1.08.
                scaleLeft = Random.Range(0.95f, 1.08f);
                scaleMiddle = Random.Range(1.1f, 1.2f);
                scaleRight = Random.Range(0.95f, 1.08f);
            }
            else
            {
                // This runs on every non-trumpet status; removing a delegate that is not
                // subscribed leaves a C# event unchanged.
                GetFigure().GetAudio().GetPlugin().OnValueEvent -= OnValue;
                GetSprite().SetHide();
            }
        }

        private void OnValue(DESevent<DESplugin> eventObject)
        {
            float valueAudio = eventObject.target.GetValue();
            // The same audio value drives all three parts, each toward its own peak.
            spriteLeft.localScale = Vector3.one * DESeasing.Target(new DESeasingMethod(DESeasing.Linear), valueAudio, 1f, scaleLeft);
            spriteMiddle.localScale = Vector3.one * DESeasing.Target(new DESeasingMethod(DESeasing.Linear), valueAudio, 1f, scaleMiddle);
            spriteRight.localScale = Vector3.one * DESeasing.Target(new DESeasingMethod(DESeasing.Linear), valueAudio, 1f, scaleRight);
        }
    }
}
