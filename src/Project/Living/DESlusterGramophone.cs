/*
 * While the luster status is gramophone, it listens to the parent figure's audio plugin values.
 * Each value sets the uniform scale of three named child transforms. DESeasing.Target with linear
 * easing computes each scale from the audio value, with 1 and that part's own random peak as
 * endpoints. Leaving gramophone unsubscribes and hides the sprites.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Living
{
    public class DESlusterGramophone : DESfigureAnim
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
            spriteLeft = GetTrans("luster_gramophoneL");
            spriteMiddle = GetTrans("luster_gramophoneM");
            spriteRight = GetTrans("luster_gramophoneR");
        }

		private void OnStatus(DESevent eventObject)
		{
            if (GetStatus().IsValue(DESlusterStatus.gramophone))
            {
                // The handler is attached only while gramophone is active, so the other luster
                // statuses' audio does not resize these parts.
                GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
                GetSprite().SetShow();
                // New peaks between 0.6 and 1.3 are drawn on each entry into gramophone, so a part
                // can shrink below 1 as well as grow.
                scaleLeft = Random.Range(0.6f, 1.3f);
                scaleMiddle = Random.Range(0.6f, 1.3f);
                scaleRight = Random.Range(0.6f, 1.3f);
            }
            else
            {
                // This runs on every non-gramophone status; removing a delegate that is not
                // subscribed leaves a C# event unchanged.
                GetFigure().GetAudio().GetPlugin().OnValueEvent -= OnValue;
                GetSprite().SetHide();
            }
        }

        private void OnValue(DESevent<DESplugin> eventObject)
        {
            float valueAudio = eventObject.target.GetValue();
            // All three parts use the same audio value but different peaks, so they move together
            // by different amounts.
            spriteLeft.localScale = Vector3.one * DESeasing.Target(new DESeasingMethod(DESeasing.Linear), valueAudio, 1f, scaleLeft);
            spriteMiddle.localScale = Vector3.one * DESeasing.Target(new DESeasingMethod(DESeasing.Linear), valueAudio, 1f, scaleMiddle);
            spriteRight.localScale = Vector3.one * DESeasing.Target(new DESeasingMethod(DESeasing.Linear), valueAudio, 1f, scaleRight);
        }
    }
}
