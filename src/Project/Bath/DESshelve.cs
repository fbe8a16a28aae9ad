/*
 * Simulates a shelf whose board drops on a hinge and whose objects fall under physics, then
 * animates both back. The shelf's status values idle, fall and reset drive both parts. Fall makes
 * both dynamic, and the board's random timer later sets reset. During reset the board's hinge
 * motor swings it back while each object moves toward its saved pose in step with the board's
 * progress. When that progress nearly reaches zero, the board sets idle, which restores every
 * saved transform. Touches advance the status except during reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

using System;

namespace landaRia.Project.Bath
{
    /// <summary>
    /// 架子实体.
    /// </summary>
    public class DESshelve : DESfigure
    {
        // 实现iDESfigure.Init(), 通用于所有实体的初始化行为.
        protected override void Init()
        {
            // 绑定接触事件.
            OnTouchEvent += OnTouch;
            // 设置基本状态数据.
            GetStatus().SetEnum<DESshelveStatus>();
        }

        // 当实体接触碰撞事件.
        private void OnTouch(DESevent eventObject)
        {
            // 当处于复位阶段, 不能被触碰.
            if (!GetStatus().IsValue(DESshelveStatus.reset))
            {
                GetStatus().SetNext();
            }
        }
    }


    /* +-----------------------------------------+
     | 实体组件.
     +-----------------------------------------+ */

    /// <summary>
    /// 架子木板实体.
    /// </summary>
    public class DESshelveBoard : DESfigureAnim
    {
        // 木板刚体
        private Rigidbody2D shelveRigid;
        // 木板铰链节点
        private HingeJoint2D shelveHinge;
        // 目标转角
        private float resetRotation;

        protected override void Init()
        {
            GetFigure().GetStatus().OnStatusEvent += OnStatus;
            // A random 5 to 10 delay starts on fall; when it fires, the board switches the whole
            // figure to reset.
            GetInvoke().SetRandom(5f, 10f).OnDelayEvent += OnDelay;
            // The Update sequence is registered here and started each time reset begins.
            GetCoroutine().SetYield(Update());

            // Saves the board's resting move data; its z component is the value GetDelta measures
            // rotation against.
            DEScache.Move(DEScacheType.save, transform);
            shelveHinge = GetComponent<HingeJoint2D>();
            shelveRigid = GetComponent<Rigidbody2D>();
        }

        public float GetDelta()
        {
            // Fraction of the swing still left: current rotation divided by the rotation recorded
            // when reset began, minus the saved z. With saved z 0 and reset starting at 40,
            // rotation 40 gives 1, 20 gives 0.5 and 0.8 gives 0.02. The result is only meaningful
            // after reset has set resetRotation.
            return shelveRigid.rotation / (resetRotation - DEScache.Move(DEScacheType.data, transform).z);
        }

        private void OnStatus(DESevent eventObject)
        {
            DESshelveStatus status = GetStatus().GetValue<DESshelveStatus>();

            switch (status)
            {
                // 闲置.
                case DESshelveStatus.idle:
                    GetInvoke().SetPause();
                    GetCoroutine().SetPause();
                    // Idle freezes the board and snaps it back to the saved transform, so the
                    // final pose does not depend on where the motor stopped.
                    shelveRigid.bodyType = RigidbodyType2D.Static;
                    shelveHinge.useMotor = false;
                    DEScache.Move(DEScacheType.restore, transform);
                    break;
                // 下落.
                case DESshelveStatus.fall:
                    // Fall turns physics on with the motor off, so the board swings freely on its
                    // hinge.
                    shelveRigid.bodyType = RigidbodyType2D.Dynamic;
                    shelveHinge.useMotor = false;
                    GetInvoke().SetStart();
                    break;
                // 复位.
                case DESshelveStatus.reset:
                    shelveRigid.bodyType = RigidbodyType2D.Dynamic;
                    // The body stays dynamic because a hinge motor only moves a dynamic body; the
                    // current angle becomes the starting point for GetDelta.
                    shelveHinge.useMotor = true;
                    resetRotation = shelveRigid.rotation;
                    GetInvoke().SetPause();
                    GetCoroutine().SetStart();
                    break;
            }
        }

        private void OnDelay(DESevent eventObject)
        {
            GetFigure().GetStatus().SetValue(DESshelveStatus.reset);
        }

        private IEnumerable Update()
        {
            // Checked once per physics step until less than 2% of the swing remains; idle then
            // restores the exact pose.
            while (GetDelta() > 0.02f)
            {
                yield return new WaitForFixedUpdate();
            }

            // Setting idle here also ends each object's reset loop, which checks the status every
            // step.
            GetStatus().SetValue(DESshelveStatus.idle);
        }
    }

    /// <summary>
    /// 架子物体实体.
    /// </summary>
    public class DESshelveObject : DESfigureAnim
    {
        // 物体刚体
        private Rigidbody2D shelveRigid;
        // 物体碰撞体
        private Collider2D shelveCollider;
        // 木板碰撞体
        private Collider2D shelveBoard;
        // 目标坐标差
        private Vector3 resetPosition;
        // 目标角度差
        private Vector3 resetRotation;
        // 标记是否下沉
        private bool isSunk;

        protected override void Init()
        {
            GetFigure().GetStatus().OnStatusEvent += OnStatus;
            GetCoroutine().SetYield(Update());

            DEScache.Position(DEScacheType.save, transform);
            DEScache.Rotation(DEScacheType.save, transform);
            shelveRigid = GetComponent<Rigidbody2D>();
            // Objects start static so they stay on the shelf until fall.
            shelveRigid.bodyType = RigidbodyType2D.Static;
            shelveCollider = GetComponentInChildren<Collider2D>();
            // The board's collider is looked up through the figure so collisions with it can be
            // toggled per status.
            shelveBoard = GetFigure().GetChild<DESshelveBoard>().GetComponentInChildren<Collider2D>();
        }

        private void OnStatus(DESevent eventObject)
        {
            DESshelveStatus status = GetStatus().GetValue<DESshelveStatus>();

            switch (status)
            {
                // 闲置.
                case DESshelveStatus.idle:
                    GetCoroutine().SetPause();
                    shelveRigid.bodyType = RigidbodyType2D.Static;
                    DEScache.Position(DEScacheType.restore, transform);
                    DEScache.Rotation(DEScacheType.restore, transform);
                    // Clearing isSunk lets the next fall play the splash again.
                    isSunk = false;
                    break;
                // 下落.
                case DESshelveStatus.fall:
                    shelveRigid.bodyType = RigidbodyType2D.Dynamic;
                    // Re-enables the contact with the board that reset disabled, so falling
                    // objects collide with it again.
                    Physics2D.IgnoreCollision(shelveCollider, shelveBoard, false);
                    break;
                // 复位.
                case DESshelveStatus.reset:
                    shelveRigid.bodyType = RigidbodyType2D.Static;
                    // While returning, the object is static and ignores the board, so the board
                    // swinging back cannot push it.
                    Physics2D.IgnoreCollision(shelveCollider, shelveBoard, true);
                    // resetPosition and resetRotation are offsets from the saved pose, captured at
                    // this moment; Update scales them by the board's delta.
                    resetPosition = transform.localPosition - DEScache.Position(DEScacheType.data, transform);
                    resetRotation = transform.localEulerAngles - DEScache.Rotation(DEScacheType.data, transform);
                    GetCoroutine().SetStart();
                    break;
            }
        }
        
        private IEnumerable Update()
        {
            // Runs while the status stays reset and ends once the board sets idle.
            while (GetStatus().IsValue(DESshelveStatus.reset))
            {
                float delta = GetFigure().GetChild<DESshelveBoard>().GetDelta();
                // As delta falls from 1 to 0, the object moves from where reset found it back to
                // its saved pose; for example, saved (0, 0) with offset (2, -1) at delta 0.5 gives
                // (1, -0.5).
                transform.localPosition = DEScache.Position(DEScacheType.data, transform) + resetPosition * delta;
                transform.localEulerAngles = DEScache.Rotation(DEScacheType.data, transform) + resetRotation * delta;
                yield return new WaitForFixedUpdate();
            }
        }
        
        private void OnCollisionEnter2D(Collision2D collisionObject)
        {
            // Sounds only play during fall. Before the object has sunk, only a hit on the object
            // named + tub_corpus counts: it marks the object sunk and plays splash with a random
            // pitch between 0.5 and 1.4. After that, any collision plays ping with a pitch between
            // 0.4 and 1.2.
            if(GetStatus().IsValue(DESshelveStatus.fall))
            {
                if(!isSunk)
                {
                    if(collisionObject.gameObject.name == "+ tub_corpus")
                    {
                        isSunk = true;
                        GetAudio().GetSource().pitch = UnityEngine.Random.Range(0.5f, 1.4f);
                        GetAudio().SetTrack("splash").SetPlay();
                    }
                }
                else
                {
                    GetAudio().GetSource().pitch = UnityEngine.Random.Range(0.4f, 1.2f);
                    GetAudio().SetTrack("ping").SetPlay();
                }
            }
        }
    }
}
