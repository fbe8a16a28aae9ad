/*
 * Animates the cat's body by status. Idle fades to a random idle state and hides the bow sprite.
 * Step01 walks and step02 runs, both at the room master's normalized time, and step02 also shows
 * the bow. Showing plays idle, and hiding clears the animation.
 */
namespace landaRia.Project.Living
{
    using Utilities.Events;
    using Utilities.Manager;

    public class DEScatAll : DESfigureAnim
    {
        // INIT ------------------------

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;

            // The bow sprite starts hidden and, in this code, is shown only in step02.
            GetSprite().SetEnum<DEScatBowSprites>().SetHide();
            
            GetFigure().OnShowEvent += OnShow;
            GetFigure().OnHideEvent += OnHide;
        }
        
        // EVENT .................................................
        
        private void OnStatus(DESevent eventObject)
        {
            DEScatStatus state = GetStatus().GetValue<DEScatStatus>();
            // Norm is read once for each status change, so walk and run start at the master's
            // current point instead of from the beginning.
            float norm = GetRoom().GetMaster().GetNorm();
            
            switch(state)
            {
                case DEScatStatus.idle:
                    GetMecanim().SetState(DESstateID.idle).SetFade(0.4f).SetRandom().SetPlay();
                    GetSprite().SetHide();
                    break;
                
                case DEScatStatus.step01:
                    GetMecanim().SetState(DESstateID.walk).SetFade(0.2f).SetNorm(norm).SetPlay();
                    break;
                
                case DEScatStatus.step02:
                    GetMecanim().SetState(DESstateID.run).SetFade(1f).SetNorm(norm).SetPlay();
                    GetSprite().SetShow();
                    break;
            }
        }
        
        private void OnShow(DESevent eventObject) => GetMecanim().SetState(DESstateID.idle).SetPlay();
        private void OnHide(DESevent eventObject) => GetMecanim().SetNone();
        
        // MEMBER ..............................................
        
        enum DEScatBowSprites { cat_bow }
    }
}
