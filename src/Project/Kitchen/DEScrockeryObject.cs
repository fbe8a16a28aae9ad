/*
 * Gives one crockery piece its fall cycle. SetFall moves the piece's colliders to ColliderExtra,
 * kicks it up by moveForce with a random spin, and after 0.1 seconds draws it on Foreground-1.
 * When it touches the collider named bottom, it goes back to ColliderObject and Default,
 * deactivates, and asks the parent DEScrockeryAnim for the next piece. SetShow reactivates a piece
 * as Static and tweens it into place. When that tween ends, the piece becomes Dynamic again and
 * sets the status to restore.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Base;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Project.Kitchen;

namespace landaRia.Project.Kitchen
{
    //----------
    public class DEScrockeryObject : DESfigureAnim
    {
        //--------------------------------------------------
        // SCRIPT
        //--------------------------------------------------

        //########################################
        //#region VARIABLE
        //########################################

        //----------

        public float moveForce;
        /// <summary>
        /// When true, the piece starts inactive and is left inactive after each hide.
        /// </summary>
        public bool disableInit;

        //##### INNER #####

        //----------

        Rigidbody2D rigidBody;

        //----------

        //#endregion

        //########################################
        //#region INIT
        //########################################

        override protected void Init()
        {
            //----------

            GetFigure().OnHideEvent += OnHide;

            // bind tween

            GetTween()
            .SetProp(0.1f, 0.1f)
            .SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0,-0.7f,0), new Vector3(0, -1f,0)))
            .OnExitEvent += OnExit;

            //----------

            GetInvoke().SetDelay(0.1f).OnDelayEvent += OnDelay;

            //----------

            rigidBody = GetComponent <Rigidbody2D>();

            if (disableInit)
            {
                this.gameObject.SetActive(false);
            }

            // The position is saved after the inactive check, for OnHide to restore.
            DEScache.Move(DEScacheType.save,transform);
        }

        //----------

        public void SetFall()
        {
            Collider2D[] colliderList = GetComponentsInChildren<Collider2D>();

            foreach (Collider2D colliderItem in colliderList)
            {
                colliderItem.gameObject.layer = LayerMask.NameToLayer("ColliderExtra");
            }

            rigidBody.AddForce(Vector3.up * moveForce, ForceMode2D.Impulse);
            // The torque is drawn from -0.6 to -0.1 or from 0.1 to 0.6, so it never falls between
            // -0.1 and 0.1.
            rigidBody.AddTorque((UnityEngine.Random.value > 0.5f ? UnityEngine.Random.Range(-0.6f, -0.1f) : UnityEngine.Random.Range(0.1f,0.6f)), ForceMode2D.Impulse);

            GetInvoke().SetStart();
        }

        //----------

        public void SetCollision(DEScollision collisionObject)
        {
            // Only the collider named bottom ends a fall; other contacts are ignored.
            if (collisionObject.name == "bottom")
            {
                Collider2D[] colliderList = GetComponentsInChildren<Collider2D>();

                foreach (Collider2D colliderItem in colliderList)
                {
                    colliderItem.gameObject.layer = LayerMask.NameToLayer("ColliderObject");
                }

                tk2dSprite[] spriteList = GetComponentsInChildren<tk2dSprite>();

                foreach (tk2dSprite spriteItem in spriteList)
                {
                    spriteItem.GetComponent<Renderer>().sortingLayerName = "Default";
                }

                // The piece is deactivated before SetNext, so the next piece appears as this one
                // leaves.
                gameObject.SetActive(false);

                this.GetParent<DEScrockeryAnim>().SetNext(this);
            }
        }

        //----------

        public void SetShow()
        {
            gameObject.SetActive(true);

            // The piece is held Static while the move tween runs; OnExit makes it Dynamic once the
            // tween's state ends.
            rigidBody.bodyType = RigidbodyType2D.Static;

            GetTween().SetStart();
        }

        //----------

        void OnHide(DESevent eventObject)
        {
            GetTween().SetPause();

            GetInvoke().SetPause();

            // The piece is Static while the cached position is restored, then Dynamic again for
            // the next show.
            rigidBody.bodyType = RigidbodyType2D.Static;

            DEScache.Move(DEScacheType.restore,transform);

            rigidBody.bodyType = RigidbodyType2D.Dynamic;

            gameObject.SetActive(!disableInit);
        }

        //----------

        void OnExit(DESreferer<DEStween,DEStweenData> eventObject)
        {
            // Acts only when IsState holds for the tween that exited.
            if (eventObject.referer.IsState())
            {
                rigidBody.bodyType = RigidbodyType2D.Dynamic;
                GetStatus().SetValue(DEScrockeryStatus.restore);
            }
        }

        void OnDelay(DESevent eventObject)
        {
            tk2dSprite[] spriteList = GetComponentsInChildren<tk2dSprite>();

            foreach (tk2dSprite spriteItem in spriteList)
            {
                spriteItem.GetComponent<Renderer>().sortingLayerName = "Foreground-1";
            }
        }

        //#endregion

        //----------
    }
}
