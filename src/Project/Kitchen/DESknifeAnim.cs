/*
 * Animates the knife while its audio plays. Each value event from the figure's audio plugin
 * restarts a looping tilt of the knife sprite. The plugin's next value then picks one movement: a
 * sprint, run or walk bounce on the vertical transform, or a short slide of the horizontal
 * transform to a random point. The rest positions of all three transforms are saved in Init. When
 * the status goes idle, the three tweens are paused and those positions are restored.
 */
using UnityEngine;
using System;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Audio;

namespace landaRia.Project.Kitchen
{
    public class DESknifeAnim : DESfigureAnim
    {
        // Variables [ private ]
        #region Variables
        #region Private
        private DEStweenCalcVector tweenPosition = null;
        #endregion
        #endregion

        // Init [ override ]
        #region Init
        protected override void Init()
        {
            this.GetStatus().OnStatusEvent += this.OnStatus;
            this.GetFigure().GetAudio().GetPlugin().OnValueEvent += this.OnValue;
            this.GetTween().SetTrans("knife_play").SetProp(0.2f).SetLoop().SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 12f, 4f));
            // The vertical tween has three named states. Sprint and run each have three phases:
            // out from zero, on to a second point, then back to zero. Run uses smaller offsets and
            // 0.18 durations. Walk is a single looping phase.
            this.GetTween(DEStweenNames.vertical).SetTrans("vertical").SetState(DEStweenNames.sprint).SetProp(0.3f, 0.15f).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.19f, 0.33f, 5f), Vector3.zero)).SetProp(0.3f).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.25f, 0.38f, -27f), true)).SetProp(0.2f).SetListen(DEStweenListen.Target(DEStweenValue.move, Vector3.zero, true)).SetState(DEStweenNames.run).SetProp(0.18f, 0.15f).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.1f, 0.15f, 5f), Vector3.zero)).SetProp(0.18f).SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.15f, 0.2f, -27f), true)).SetProp(0.18f).SetListen(DEStweenListen.Target(DEStweenValue.move, Vector3.zero, true)).SetState(DEStweenNames.walk).SetProp(0.3f, 0.15f).SetLoop().SetListen(DEStweenListen.Target(DEStweenValue.move, new Vector3(0.1f, 0.15f, 5f), Vector3.zero));
            this.tweenPosition = DEStweenListen.Target(DEStweenValue.move, Vector3.zero, true);
            this.GetTween(DEStweenNames.horizontal).SetTrans("horizontal").SetProp(0.1f).SetListen(this.tweenPosition);
            // Saves the rest positions before any tween moves them. OnStatus restores these same
            // caches on idle.
            DEScache.Move(DEScacheType.save, this.GetTrans("knife_play"));
            DEScache.Move(DEScacheType.save, this.GetTrans("vertical"));
            DEScache.Move(DEScacheType.save, this.GetTrans("horizontal"));
        }
        #endregion

        // Events [ private ]
        #region Events
        #region Private
        private void OnStatus(DESevent eventObject)
        {
            DESknifeStatus enumValue = this.GetStatus().GetValue<DESknifeStatus>();
            if (enumValue == DESknifeStatus.idle)
            {
                this.GetTween().SetPause();
                this.GetTween(DEStweenNames.vertical).SetPause();
                this.GetTween(DEStweenNames.horizontal).SetPause();
                DEScache.Move(DEScacheType.restore, this.GetTrans("knife_play"));
                DEScache.Move(DEScacheType.restore, this.GetTrans("vertical"));
                DEScache.Move(DEScacheType.restore, this.GetTrans("horizontal"));
            }
        }
        private void OnValue(DESevent<DESplugin> eventObject)
        {
            this.GetTween().SetStart();
            // The event target is cast with as, so a plugin that is not a DESpluginMidi gives null
            // and the GetNext call would throw.
            DESpluginMidi plugin = eventObject.target as DESpluginMidi;
            float next = plugin.GetNext();
            // Thresholds are tested from highest to lowest. Example: 0.95 gives sprint, 0.8 gives
            // run and 0.5 gives walk. Exactly 0.45 or anything lower falls to the horizontal
            // slide, because every test is strictly greater-than.
            if (next > 0.9f)
            {
                this.GetTween(DEStweenNames.vertical).SetSelect(DEStweenNames.sprint).SetStart();
            }
            else if (next > 0.7f)
            {
                this.GetTween(DEStweenNames.vertical).SetSelect(DEStweenNames.run).SetStart();
            }
            else if (next > 0.45f)
            {
                this.GetTween(DEStweenNames.vertical).SetSelect(DEStweenNames.walk).SetStart();
            }
            else
            {
                // Picks a random point on the segment from (-0.07, -0.04) to (0.47, 0.23). A draw
                // of 0.5 gives (0.2, 0.095, 0).
                Vector3 target = Vector3.Lerp(new Vector3(-0.07f, -0.04f), new Vector3(0.47f, 0.23f), UnityEngine.Random.Range(0f, 1f));
                this.tweenPosition.SetTarget().SetValue(target);
                this.GetTween(DEStweenNames.horizontal).SetStart();
            }
        }
        #endregion
        #endregion
    }
}
