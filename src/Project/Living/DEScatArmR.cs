/*
 * Swaps the right hand sprite by status and moves the arm to x = 0 (left) or x = 0.05 (right) over
 * 0.2 seconds. A move is made for each audio plugin value that arrives while no tween is running.
 * Hiding pauses the tween.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project.Living
{
    public class DEScatArmR : DESfigureAnim
    {
        // MEMBER ................................................

        private int repositionCount = 0;

        // INIT ....................................................
        
        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetSprite().SetEnum<DEScatHandSprites>();
            
            GetFigure().OnHideEvent += OnHide;
            GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
            
            // The two setups are keyed by DEStweenNames left and right, and OnValue picks one of
            // them by name.
            GetTween()
                .SetTrans("cat_armR")
                .SetState(DEStweenNames.left).SetProp(0.2f).SetListen(DEStweenListen.Target(DEStweenValue.posX, 0f, true))
                .SetState(DEStweenNames.right).SetProp(0.2f).SetListen(DEStweenListen.Target(DEStweenValue.posX, 0.05f, true));
        }
        
        // EVENT ......................................................
        
        private void OnStatus(DESevent eventObject)
        {
            DEScatStatus status = GetStatus().GetValue<DEScatStatus>();
            switch(status)
            {
                // Step02 has no case, so it leaves the sprite that is currently shown.
                case DEScatStatus.idle  : GetSprite().SetDisplay(DEScatHandSprites.idle); break;
                case DEScatStatus.step01: GetSprite().SetDisplay(DEScatHandSprites.play); break;
            }
        }
        
        private void OnHide(DESevent eventObject) => GetTween().SetPause();
        
        private void OnValue(DESevent eventObject)
        {
            // Values that arrive during a move are dropped and do not advance repositionCount, so
            // the left/right pattern counts only the moves that actually start.
            if(!GetTween().IsRunning())
            {
                repositionCount++;
                // Every third move goes right, the others left; counts 1, 2, 3 give left, left,
                // right.
                DEStweenNames tweenID = (repositionCount % 3 == 0) ? DEStweenNames.right : DEStweenNames.left;
                GetTween().SetSelect(tweenID).SetStart();
            }
        }
        
        enum DEScatHandSprites { idle, play }
    }
}
