/*
 * Flaps two window wings with a rotation tween that can start in two ways: after a random 5 to 10
 * second delay from the invoke, or when an audio plugin value falls inside the parent fly object's
 * min and max. The idle status starts the delay and step01 pauses it. Showing starts the delay.
 * Hiding pauses the delay and the tween, then restores the wing rotations that were saved at the
 * end of Init.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project.Kitchen
{
    public class DESwindowWing : DESfigureAnim
    {
        
        private DESwindowFly flyObject;
        private Transform wingLeft;
        private Transform wingRight;
        
        // INIT ................................................

        protected override void Init()
        {
            // Subscriptions are made once here and never removed.
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnShowEvent   += OnShow;
            GetFigure().OnHideEvent   += OnHide;
            
            // PARENT ------------------
            flyObject  = GetParent<DESwindowFly>();
            
            // TRANS -------------------
            wingLeft  = GetTrans("window_wingL");
            wingRight = GetTrans("window_wingR");
            
            // TWEEN -------------------
            GetTween()
                .SetProp(0.1f).SetRepeat(5).SetLoop(0.25f)
                    .SetTrans(wingLeft)
                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 30f, -30f))
                    .SetTrans(wingRight)
                        .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -30f, 30f));
            
            // INVOKE ------------------
            GetInvoke().SetQueue().SetRandom(5f, 10f).OnDelayEvent += OnDelay;
            
            // AUDIO -------------------
            GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
            
            // CACHE -------------------
            DEScache.Rotation(DEScacheType.save, wingLeft);
            // Both rotations are saved before any flap has run, so the restore in OnHide returns
            // the wings to their starting pose.
            DEScache.Rotation(DEScacheType.save, wingRight);
        }
        
        // EVENT .................................................
        
        private void OnStatus(DESevent eventObject)
        {
            DESwindowStatus status = GetStatus().GetValue<DESwindowStatus>();
            // Any other status leaves the delay timer as it is.
            if(status == DESwindowStatus.idle)  GetInvoke().SetStart();
            if(status == DESwindowStatus.step01) GetInvoke().SetPause();
        }
        
        private void OnShow(DESevent eventObject) => GetInvoke().SetStart();
        
        private void OnHide(DESevent eventObject)
        {
            GetInvoke().SetPause();
            // The rotations are restored only after both the invoke and the tween are paused.
            GetTween().SetPause();   
            
            DEScache.Rotation(DEScacheType.restore, wingLeft);
            DEScache.Rotation(DEScacheType.restore, wingRight);
        }
        
        /// <summary>
        /// Each elapsed delay starts one flap run.
        /// </summary>
        private void OnDelay(DESevent<DESinvoke> eventObject) => GetTween().SetStart();
        
        private void OnValue(DESevent<DESplugin> eventObject)
        {
            float value = eventObject.target.GetValue();
            // The range includes both ends, so with a range of 0.5 to 0.8 a value of 0.8 starts a
            // flap and 0.81 does not.
            if(value >= flyObject.minValue && value <= flyObject.maxValue)
                GetTween().SetStart();
        }
    }
}
