/*
 * Makes the cat's body breathe with a repeating two-step scale tween. It takes 2.5 seconds with
 * sine-out easing to reach a random scale between start and startTo, then 2.5 seconds with sine-in
 * easing to reach one between end and endTo. Showing starts the tween and hiding pauses it.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project.Living
{
    using Utilities.Events;
    
    public class DEScatCorpus : DESfigureAnim
    {
        // INIT ........................................................

        protected override void Init()
        {
            GetFigure().OnShowEvent += OnShow;
            GetFigure().OnHideEvent += OnHide;
            
            Vector3 start   = new Vector3(0.98f, 1f, 1f);
            Vector3 startTo = new Vector3(1f, 1f, 1f);
            // X goes from 0.98 to 1.0 up to 1.01 to 1.1, while y goes only from 1.0 up to 1.005 to
            // 1.01, so the body mostly swells sideways.
            Vector3 end     = new Vector3(1.01f, 1.005f, 1f);
            Vector3 endTo   = new Vector3(1.1f, 1.01f, 1f);
            
            GetTween()
                .SetState(24f).SetRepeat().SetTime().SetRepeat()
                    .SetTrans("cat_corpus").SetProp(2.5f, 0f).SetEase(DESeasing.SineOut).SetListen(DEStweenListen.Random(DEStweenValue.scale, start, startTo))
                        .SetProp(2.5f, 0f).SetEase(DESeasing.SineIn).SetListen(DEStweenListen.Random(DEStweenValue.scale, end, endTo));
        }
        
        // EVENT .......................................................
        
        private void OnShow(DESevent eventObject) => GetTween().SetStart();
        private void OnHide(DESevent eventObject) => GetTween().SetPause();
    }
}
