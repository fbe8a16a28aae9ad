/*
 * Runs a car figure through a touch-to-play cycle. A touch while idle sets the status to play, the
 * play status picks a random audio clip and plays it, and the audio end event puts the status back
 * to idle.
 */
using landaRia.Utilities.Events;

namespace landaRia.Project
{
    public class DEScar : DESfigure
    {
        // INIT ................................................

        protected override void Init()
        {
            OnTouchEvent += OnTouch;
            
            GetStatus().SetEnum<DEScarStatus>().OnStatusEvent += OnStatus;
            
            GetAudio().OnEndEvent += OnEnd;
        }
        
        // EVENT .................................................

        private void OnStatus(DESevent eventObject)
        {
            if(GetStatus().IsValue(DEScarStatus.play))
            {
                GetAudio().SetRandom().SetPlay();
            }
        }
        
        private void OnTouch(DESevent eventObject)
        {
            // Touches only count while idle, so touching the car during play does not restart the
            // running clip.
            if(GetStatus().IsValue(DEScarStatus.idle))
                GetStatus().SetValue(DEScarStatus.play);
        }
        
        private void OnEnd(DESevent eventObject) => GetStatus().SetValue(DEScarStatus.idle);
    }
}
