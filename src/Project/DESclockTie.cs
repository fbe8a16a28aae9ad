/*
 * Spins the rigidbody on the tie's child with a random torque whenever the status becomes the xmas
 * play state, and zeroes its spin on hide or switch. Init returns early unless DEShouse.xmas is
 * set, so without it no handlers are attached.
 */
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project
{
    using Utilities.Events;

    public class DESclockTie : DESfigureAnim
    {
        // MEMBER ........................................

        protected Rigidbody2D rigidTie;
        
        // INIT ................................................

        protected override void Init()
        {
            if(!DEShouse.xmas) return;
            base.Init();
            
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnHideEvent   += OnHide;
            GetFigure().OnSwitchEvent += OnSwitch;

            rigidTie = GetComponentInChildren<Rigidbody2D>();
        }
        
        // EVENT ........................................
        
        private void OnStatus(DESevent eventObject)
        {
            if(GetStatus().IsValue(DESxmasPlayStatus.play))
            {
                // A tie at rest (angular velocity 0) is pushed positive, while one already
                // spinning negative is pushed further negative.
                int direction = rigidTie.angularVelocity < 0 ? -1 : 1;
                rigidTie.AddTorque(Random.Range(300f, 1500f) * direction);
            }
        }
        
        private void OnHide(DESevent eventObject) => rigidTie.angularVelocity = 0;
        private void OnSwitch(DESevent eventObject) => rigidTie.angularVelocity = 0;
    }
}
