/*
 * Moves a car body with 2D physics in step with its figure. The play status pushes it left, a
 * switch stops it and pushes it right, and hiding stops it and returns it to where it began. On
 * every physics step it also shrinks the car while it is above a height threshold.
 */
using UnityEngine;

namespace landaRia.Project
{
    using Utilities.Events;
    
    public class DEScarAll : DESfigureAnim
    {
        // MEMBER ---------------------
        
        protected Rigidbody2D rigidCar;
        private Vector3 startPos;
        
        // INIT ------------------------
        
        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnHideEvent   += OnHide;
            GetFigure().OnSwitchEvent += OnSwitch;
            
            rigidCar = GetComponent<Rigidbody2D>();
            // The start position is taken once in Init so that OnHide can put the car back there.
            startPos = transform.localPosition;
        }
        
        // EVENT ................................................
        
        private void OnStatus(DESevent eventObject)
        {
            if(GetStatus().IsValue(DEScarStatus.play))
            {
                rigidCar.AddForce(Vector3.left * 100);
            }
        }
        
        private void OnHide(DESevent eventObject)
        {
            rigidCar.velocity = Vector2.zero;
            transform.localPosition = startPos;
        }
        
        private void OnSwitch(DESevent eventObject)
        {
            rigidCar.velocity = Vector2.zero;
            rigidCar.AddForce(Vector3.right * 300);
        }

        private void FixedUpdate()
        {
            Vector3 pos = transform.localPosition;

            if(pos.y > 0.0698) {
                // At y = 0.2 this gives dis = 0.2 * 0.7 / 2 = 0.07, so all three scale axes become
                // 0.93, z included.
                float dis = Mathf.Abs(transform.localPosition.y) * 0.7f / 2;
                transform.localScale = Vector3.one - (Vector3.one * dis);    
            }
            else {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }
}
