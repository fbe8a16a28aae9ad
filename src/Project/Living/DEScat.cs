/*
 * Each touch moves the cat's status to the next value, and each status change sets its audio: idle
 * stops the sound, step01 plays track 0 and step02 plays track 1.
 */
using landaRia.Utilities.Events;

namespace landaRia.Project.Living
{
    public class DEScat : DESfigure
    {
        // INIT --------------------------------------------
        
        protected override void Init()
        {
            OnTouchEvent += OnTouch;
            
            GetStatus().SetEnum<DEScatStatus>().OnStatusEvent += OnStatus;
        }
        
        // EVENT -------------------------------------------
        
        private void OnStatus(DESevent eventObject)
        {
            // Status values not listed here leave the audio unchanged.
            switch(GetStatus().GetValue<DEScatStatus>())
            {
                case DEScatStatus.idle: GetAudio().SetStop(); break;
                case DEScatStatus.step01: GetAudio().SetTrack(0).SetPlay(); break;
                case DEScatStatus.step02: GetAudio().SetTrack(1).SetPlay(); break;
            }
        }
        
        private void OnTouch(DESevent eventObject) => GetStatus().SetNext();
    }
}
