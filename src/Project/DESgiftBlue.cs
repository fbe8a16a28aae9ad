/*
 * When the xmas play status arrives, scales the gift toward a new random size over 1.7 seconds and
 * plays a track chosen by whether it shrinks or grows. Hiding stops the scaling and resets the
 * scale to one. Handlers are only attached when DEShouse.xmas is set.
 */
namespace landaRia.Project
{
    using global::System.Collections;
    using UnityEngine;
    using Utilities.Events;
    
    public class DESgiftBlue : DESfigureAnim
    {
        // MEMBER ...............................................

        private Vector3 destinationScale;
        
        // INIT ................................................

        protected override void Init()
        {
            if(!DEShouse.xmas) return;
            base.Init();
            
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnHideEvent   += OnHide;
        }
        
        // EVENT .................................................

        private void OnStatus(DESevent eventObject)
        {
            if(GetStatus().IsValue(DESxmasPlayStatus.play))
            {
                // The coroutine's first step runs at once, but at time zero Lerp returns the
                // original scale, so the new target from getScale is in place before it has any
                // effect.
                StartCoroutine(ScaleOverTime());

                getScale();

                // Track 1 plays when shrinking; track 0 plays when growing.
                int track = destinationScale.x < transform.localScale.x ? 1 : 0;

                GetFigure().GetAudio().SetTrack(track).SetPlay();
            }
        }
        
        IEnumerator ScaleOverTime() {
            float scaleTime = 1.7f;
            Vector3 originalScale = transform.localScale;
            float currentTime = 0f;
            do {
                transform.localScale = Vector3.Lerp(originalScale, destinationScale, currentTime / scaleTime);
                currentTime += Time.deltaTime;
                yield return null;
            } while (currentTime <= scaleTime);
        }
        
        private void OnHide(DESevent eventObject)
        {
            StopAllCoroutines();
            transform.localScale = Vector3.one;
        }

        Vector3 getScale()
        {
            destinationScale = Vector3.one * Random.Range(0.2f, 2f);

            // The draw is repeated until the target is at least 0.3 away from the current scale,
            // so at scale 1.0 a draw of 1.2 is rejected.
            if(Mathf.Abs(destinationScale.x - transform.localScale.x) < 0.3f) getScale();

            return destinationScale;
        }
    }
}
