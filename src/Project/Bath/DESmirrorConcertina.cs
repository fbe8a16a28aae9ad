/*
 * Drives the mirror scene's concertina and octopus visuals from the figure's audio plugin events
 * and the mirror status. The concertina swaps between open and closed sprites as its audio plugins
 * report values or nulls. The octopus body sprite, arm animation, blinking eyes and pupils react
 * only to idle and play: idle hides or pauses them, and play shows or starts them. All pupils
 * share one static manager instance, which runs the random timer and broadcasts one target to
 * every pupil; each pupil then tweens its own transform toward that target.
 */
using System;
using UnityEngine;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Bath
{
    /// <summary>
    /// 镜子场景中风琴动画
    /// </summary>
    public class DESmirrorConcertina : DESfigureAnim
    {
        private enum DESmirrorConcertinaSprites
        {
            concertina_open, concertina_closed
        }

        protected override void Init()
        {
            // Registers the two-sprite enum so SetDisplay can pick a sprite by value, and starts
            // hidden until the first audio event arrives.
            GetSprite().SetEnum<DESmirrorConcertinaSprites>().SetHide();

            DESaudio audio = GetFigure().GetAudio();
            // Both handlers hang off the figure's shared audio object: the generic plugin's value
            // event closes the concertina, and the MIDI plugin's null event opens it.
            audio.GetPlugin().OnValueEvent += OnValue;
            audio.GetPlugin<DESpluginMidi>().OnNullEvent += OnNull;
        }

        private void OnValue(DESevent<DESplugin> eventObject)
        {
            GetSprite().SetDisplay(DESmirrorConcertinaSprites.concertina_closed);
        }

        private void OnNull(DESevent<DESpluginMidi> eventObject)
        {
            GetSprite().SetDisplay(DESmirrorConcertinaSprites.concertina_open);
        }
    }


    /// <summary>
    /// 镜子场景中章鱼动画
    /// </summary>
    public class DESmirrorOctopusAll : DESfigureAnim
    {
        private enum DESmirrorOctopusAllSprites
        {
            octopus, concertina
        }

        protected override void Init()
        {
            GetFigure().GetStatus().OnStatusEvent += OnStatus;
            GetSprite().SetEnum<DESmirrorOctopusAllSprites>().SetHide();
        }

        private void OnStatus(DESevent eventObject)
        {
            // Only idle and play change visibility; any other status leaves the sprite as it was.
            DESmirrorStatus status = GetStatus().GetValue<DESmirrorStatus>();

            switch (status)
            {
                case DESmirrorStatus.idle:
                    GetSprite().SetHide();
                    break;
                case DESmirrorStatus.play:
                    GetSprite().SetShow();
                    break;
            }
        }
    }


    /// <summary>
    /// 镜子场景中章鱼动画
    /// </summary>
    public class DESmirrorOctopusArm : DESfigureAnim
    {
        protected override void Init()
        {
            GetFigure().GetStatus().OnStatusEvent += OnStatus;
        }

        private void OnStatus(DESevent eventObject)
        {
            DESmirrorStatus status = GetStatus().GetValue<DESmirrorStatus>();

            switch (status)
            {
                case DESmirrorStatus.idle:
                    // Idle stops the arm by clearing the mecanim state rather than playing an idle
                    // clip.
                    GetMecanim().SetNone();
                    break;
                case DESmirrorStatus.play:
                    // Half the room master's GetNorm value is applied through SetNorm before play;
                    // for example, a master value of 0.6 gives 0.3.
                    float norm = GetRoom().GetMaster().GetNorm() / 2;
                    GetMecanim().SetState(DESstateID.play).SetNorm(norm).SetPlay();
                    break;
            }
        }
    }


    /// <summary>
    /// 镜子场景中章鱼眼睛动画
    /// </summary>
    public class DESmirrorOctopusEyes : DESfigureAnim
    {
        private enum DESmirrorOctopusEyesSprites
        {
            open, closed
        }

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;

            GetSprite().SetEnum<DESmirrorOctopusEyesSprites>().SetHide();

            GetParent<DESmirrorOctopusAll>().GetSprite().SetConflict(GetSprite());

            // Blink cycle: a random wait of 3 to 7 carries the closed value, then a 0.6 delay
            // carries the open value, and OnDelay displays whichever value the firing step
            // carries.
            GetInvoke()
                .SetQueue()
                .SetRandom(3f, 7f, DESmirrorOctopusEyesSprites.closed)
                .SetDelay(0.6f, DESmirrorOctopusEyesSprites.open)
                .OnDelayEvent += OnDelay;
        }

        private void OnStatus(DESevent eventObject)
        {
            DESmirrorStatus status = GetStatus().GetValue<DESmirrorStatus>();

            switch (status)
            {
                case DESmirrorStatus.idle:
                    GetSprite().SetHide();
                    GetInvoke().SetPause();
                    break;
                case DESmirrorStatus.play:
                    // Play forces the eyes open before the blink queue starts, so the first blink
                    // begins from open.
                    GetSprite().SetDisplay(DESmirrorOctopusEyesSprites.open);
                    GetInvoke().SetStart();
                    break;
            }
        }

        private void OnDelay(DESevent<DESinvoke> eventObject)
        {
            // The invoke step's stored value is one of the sprite enum values set in Init, so it
            // is displayed directly.
            GetSprite().SetDisplay(eventObject.target.GetValue());
        }
    }

    /// <summary>
    /// 镜子场景中瞳孔动画
    /// </summary>
    public class DESmirrorOctopusPupil : DESfigureAnim
    {
        /// <summary>
        /// Raised only on the manager instance; every pupil, the manager included, subscribes to it
        /// in Init.
        /// </summary>
        public event DESrefererDelegate<DESmirrorOctopusPupil, Vector2> OnManagerEvent;

        /// <summary>
        /// Static and shared by all pupils. The first instance to run Init claims it and is the
        /// only one that listens to status and owns the random repeating timer.
        /// </summary>
        private static DESmirrorOctopusPupil Manager;

        /// <summary>
        /// Linear easing, created lazily on the first OnManager call and then reused by every
        /// pupil.
        /// </summary>
        private static DESeasingMethod easingLinear;

        private Transform transPupil;

        protected override void Init()
        {
            if (Manager == null)
            {
                Manager = this;
                GetStatus().OnStatusEvent += OnStatus;
                GetInvoke().SetRandom(1f, 6f).SetRepeat().OnDelayEvent += OnDelay;
            }

            // Every instance subscribes here, so one manager tick moves all pupils together.
            Manager.OnManagerEvent += OnManager;
            GetFigure().OnHideEvent += OnHide;

            transPupil = GetTrans(0);
            // Saves the pupil's starting position so OnDelay can offset from it and OnHide can put
            // it back.
            DEScache.Position(DEScacheType.save, transPupil);
        }

        private void OnStatus(DESevent eventObject)
        {
            DESmirrorStatus status = GetStatus().GetValue<DESmirrorStatus>();

            switch (status)
            {
                case DESmirrorStatus.idle:
                    GetInvoke().SetPause();
                    break;
                case DESmirrorStatus.play:
                    GetInvoke().SetStart();
                    break;
            }
        }

        private void OnDelay(DESevent eventObject)
        {
            // The target is a random point within 0.04 of the manager's own saved pupil position;
            // for example, a saved (1, 2) can yield (1.03, 1.98). The same vector is sent to every
            // pupil.
            Vector2 delayValue = (Vector2)DEScache.Position(DEScacheType.data, transPupil) + UnityEngine.Random.insideUnitCircle * 0.04f;

            if(OnManagerEvent != null)
            {
                OnManagerEvent(new DESreferer<DESmirrorOctopusPupil, Vector2>(DESmirrorOctopusEvents.OnManager, this, delayValue));
            }
        }

        private void OnHide(DESevent eventObject)
        {
            // Stops any pupil tween in progress before restoring, so the running coroutine does
            // not move the pupil away from the restored spot.
            GetCoroutine().SetPause();
            DEScache.Position(DEScacheType.restore, transPupil);
        }

        private void OnManager(DESreferer<DESmirrorOctopusPupil, Vector2> eventObject)
        {
            DEScoroutine coroutine = GetCoroutine();
            easingLinear = easingLinear ?? new DESeasingMethod(DESeasing.Linear);
            // Moves this pupil's transform to the broadcast target over 0.5 with linear easing.
            coroutine.SetYield(DESroutine.Position(easingLinear, transPupil, eventObject.referer, 0.5f)).SetStart();
        }
    }
}
