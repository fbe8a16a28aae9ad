/*
 * Runs a shower head figure that toggles rain on touch, and a particle component that picks a
 * random head for each rain. Each of the statuses idle, rain and fade selects its own volume tween
 * on the figure. Rain also starts a 45 timer that switches to fade. During fade the particle
 * component ramps emission down to zero and then sets idle. Audio stops once an idle or fade
 * volume tween finishes.
 */
using UnityEngine;
using System.Collections.Generic;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

using System;

using DElistener
    = landaRia.Utilities.Tween.DEStweenListen;

namespace landaRia.Project.Bath
{
    /// <summary>
    /// 喷头实体.
    /// </summary>
    public class DESshower : DESfigure
    {
        // 实现iDESfigure.Init(), 通用于所有实体的初始化行为.
        protected override void Init()
        {
            // 绑定接触事件.
            OnTouchEvent += OnTouch;
            // 设置基本状态数据.
            GetStatus().SetEnum<DESshowerStatus>().OnStatusEvent += OnStatus;
            // 绑定隐藏事件.
            OnHideEvent += OnHide;

            // Binds the sprite to the head_sprinkler transform, which idle shows and rain hides
            // while the particle component displays a random head.
            GetSprite().SetTrans("head_sprinkler");

            // Rain lasts 45 before turning into fade, unless a touch changes the status first.
            GetInvoke().SetDelay(45f).OnDelayEvent += OnDelay;

            // One volume tween per status: idle and rain ramp to 0 and 1 over 0.5, and fade ramps
            // to 0 over 3, matching the particle component's 3 emission fade.
            GetTween()
                .SetState(DESshowerStatus.idle).SetProp(0.5f)
                    .SetListen(DElistener.Volume(0))
                .SetState(DESshowerStatus.rain).SetProp(0.5f)
                    .SetListen(DElistener.Volume(1))
                .SetState(DESshowerStatus.fade).SetProp(3f)
                    .SetListen(DElistener.Volume(0))
                .OnExitEvent += OnExit;
        }

        private void OnStatus(DESevent eventObject)
        {
            DESshowerStatus status = GetStatus().GetValue<DESshowerStatus>();

            switch (status)
            {
                case DESshowerStatus.idle:
                    GetInvoke().SetPause();
                    GetSprite().SetShow();
                    break;
                case DESshowerStatus.rain:
                    GetInvoke().SetStart();
                    GetSprite().SetHide();
                    break;
            }

            // Every status change, fade included, selects and starts the tween registered under
            // that status.
            GetTween().SetSelect(status).SetStart();
        }

        // 当实体接触碰撞事件.
        private void OnTouch(DESevent eventObject)
        {
            DESshowerStatus status = GetStatus().GetValue<DESshowerStatus>();

            // A touch toggles between idle and rain; during fade it returns to rain, so a fading
            // shower can be restarted.
            switch (status)
            {
                case DESshowerStatus.idle:
                    GetStatus().SetValue(DESshowerStatus.rain);
                    break;
                case DESshowerStatus.rain:
                    GetStatus().SetValue(DESshowerStatus.idle);
                    break;
                case DESshowerStatus.fade:
                    GetStatus().SetValue(DESshowerStatus.rain);
                    break;
            }
        }

        private void OnHide(DESevent eventObject)
        {
            // Hiding pauses any volume ramp in progress.
            GetTween().SetPause();
        }

        private void OnExit(DESreferer<DEStween, DEStweenData> eventObject)
        {
            // Audio stops only after the ramps that end at zero volume; finishing the rain ramp
            // leaves playback running.
            if (eventObject.referer.IsState(DESshowerStatus.idle) || eventObject.referer.IsState(DESshowerStatus.fade))
            {
                GetAudio().SetStop();
            }
        }

        private void OnDelay(DESevent eventObject)
        {
            GetStatus().SetValue(DESshowerStatus.fade);
        }
    }


    /* +-----------------------------------------+
     | 实体组件.
     +-----------------------------------------+ */

    public class DESshowerParticle : DESfigureAnim
    {
        /// <summary>
        /// This order must match particleList and the audio track indices, because one random
        /// sprite index selects all three.
        /// </summary>
        private enum DESheadRandom
        {
            head_sieve, head_can, head_umbrella
        }

        private ParticleSystem showerParticle;
        private ParticleSystem.EmissionModule showerEmission;
        private List<ParticleSystem> particleList;

        private Rigidbody2D canRigid;

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetSprite().SetEnum<DESheadRandom>().SetHide();
            // Fade tween: over 3 it drives the emission rate from the value GetStart reads down to
            // 0, writing each step through SetApply.
            GetTween()
                .SetProp(3f)
                    .SetListen(
                        DEStween.Float().SetStart().SetGetter(GetStart)
                        .SetRepeat().SetTarget().SetValue(0).SetSetter(SetApply))
                .OnExitEvent += OnExit;

            particleList = new List<ParticleSystem>();
            particleList.Add(GetTrans("particle_sieve").GetComponent<ParticleSystem>());
            particleList.Add(GetTrans("particle_can").GetComponent<ParticleSystem>());
            particleList.Add(GetTrans("particle_umbrella").GetComponent<ParticleSystem>());

            showerParticle = particleList[0];
            // EmissionModule is a struct handle, so writing rateOverTime through this copy still
            // changes the particle system.
            showerEmission = showerParticle.emission;

            canRigid = GetTrans("head_can").GetComponent<Rigidbody2D>();
            canRigid.bodyType = RigidbodyType2D.Static;
            // The can head stays static until rain picks it; its saved transform is restored on
            // idle.
            DEScache.Move(DEScacheType.save, canRigid.transform);
        }

        private void OnStatus(DESevent eventObject)
        {
            DESshowerStatus status = GetStatus().GetValue<DESshowerStatus>();

            switch (status)
            {
                case DESshowerStatus.idle:
                    GetTween().SetPause();
                    // Emission is zeroed on the current particle first, so a previous head stops
                    // emitting before the head changes.
                    showerEmission.rateOverTime = 0;
                    GetSprite().SetHide();
                    // Only a can that rain made dynamic needs restoring.
                    if(canRigid.bodyType.Equals(RigidbodyType2D.Dynamic))
                    {
                        canRigid.bodyType = RigidbodyType2D.Static;
                        DEScache.Move(DEScacheType.restore, canRigid.transform);
                    }
                    break;
                case DESshowerStatus.rain:
                    GetTween().SetPause();
                    showerEmission.rateOverTime = 0;
                    // SetRandom shows one of the three head sprites and returns its index; for
                    // example, 1 selects head_can, audio track 1 and particle_can.
                    int enumRandom = GetSprite().SetRandom();
                    GetFigure().GetAudio().SetTrack(enumRandom).SetPlay();
                    showerParticle = particleList[enumRandom];
                    showerEmission = showerParticle.emission;
                    // The can is recognised by its particle's parent transform name; it becomes
                    // dynamic and receives a torque of 150.
                    if(showerParticle.transform.parent.name == "head_can")
                    {
                        canRigid.bodyType = RigidbodyType2D.Dynamic;
                        canRigid.AddTorque(150);
                    }
                    showerEmission.rateOverTime = 750;
                    break;
                case DESshowerStatus.fade:
                    // Fade keeps the chosen head and only ramps its emission down.
                    GetTween().SetStart();
                    break;
            }
        }

        private void OnExit(DESreferer<DEStween, DEStweenData> eventObject)
        {
            // When the fade finishes, the component sets idle, which also zeroes emission, hides
            // the head and restores the can.
            if(eventObject.referer.IsProp())
            {
                GetStatus().SetValue(DESshowerStatus.idle);
            }
        }

        private float? GetStart(iDEStweenCalc calcObject)
        {
            // The fade starts from the current constant rate, which is 750 after rain.
            return showerEmission.rateOverTime.constantMax;
        }

        private void SetApply(iDEStweenCalc calcObject, float newValue)
        {
            showerEmission.rateOverTime = newValue;
        }
    }
}
