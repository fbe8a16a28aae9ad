/*
 * Animates the spider in the bowl when the status changes. Play shows the sprite, uses one random
 * value to place the off-bowl ends of the drop and the climb, and starts the tween. Idle hides the
 * sprite, pauses the tween and puts back the transforms saved in Init. Init must run first,
 * because it subscribes the handler, builds both tween groups and saves the spider position and
 * the bowl rotation that idle restores.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Events;

namespace landaRia.Project.Kitchen
{
    /// <summary>
    /// Drives the spider dropping into the bowl and climbing back out, plus the bowl shaking, and
    /// resets both when the status returns to idle.
    /// </summary>
    public class DESbowlAnim : DESfigureAnim
    {
        private DEStweenCalcVector enterPosition;
        private DEStweenCalcVector exitPosition;

        public DESbowlAnim()
        {

        }

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;

            GetSprite().SetTrans(GetTrans("spider")).SetHide();

            // Enter and exit are kept in fields because their off-bowl end (Target takes the end
            // first, then the start) is replaced with a random point on every play.
            enterPosition = DEStweenListen.Target(DEStweenValue.move, new Vector3(0.1f, -0.15f, 0f), new Vector3(0f, 2f, 0f));
            exitPosition = DEStweenListen.Target(DEStweenValue.move, new Vector3(0f, 2f, 0f), new Vector3(0.1f, -0.15f, 0f));

            // The first SetTime group moves the spider down and back up. The second shakes
            // bowl_corpus with rotZ swings that shrink from 15 to 5 to 2 degrees, with 3 and then
            // 2 repeats, so the bowl settles.
            GetTween().SetTime().SetTrans("spider")
                .SetProp(0.6f)
                .SetEase(new DESeasingMethod(DESeasing.CircOut))
                .SetListen(enterPosition)
                .SetProp(0.6f, 0.1f)
                .SetEase(new DESeasingMethod(DESeasing.CircIn))
                .SetListen(exitPosition)
                .SetTime().SetTrans("bowl_corpus")
                .SetProp(0.1f, 0.3f)
                .SetLoop(0.25f)
                .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 15f, -15f))
                .SetProp(0.1f)
                .SetRepeat(3)
                .SetLoop(0.25f)
                .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 5f, -5f))
                .SetProp(0.1f)
                .SetRepeat(2)
                .SetLoop(0.25f)
                .SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 2f, -2f));

            // These are saved after the tween is built and before any play, so idle restores the
            // rest pose and not a pose from partway through an animation.
            DEScache.Position(DEScacheType.save, GetTrans("spider"));
            DEScache.Rotation(DEScacheType.save, GetTrans("bowl_corpus"));
        }

        private void OnStatus(DESevent eventObject)
        {
            var status = GetStatus().GetValue<DESbowlStatus>();
            switch (status)
            {
                case DESbowlStatus.idle:
                    GetSprite().SetHide();
                    // The tween is paused before the restore so that a running tween cannot
                    // overwrite the restored transforms.
                    GetTween().SetPause();
                    DEScache.Position(DEScacheType.restore, GetTrans("spider"));
                    DEScache.Rotation(DEScacheType.restore, GetTrans("bowl_corpus"));
                    break;
                case DESbowlStatus.play:
                    GetSprite().SetShow();

                    // One random value feeds both ends with mirrored weights. With value 0.25, the
                    // drop starts at (0.25, 2.3, -14) and the climb ends at Lerp(..., 0.75) =
                    // (-0.25, 2.3, 14), on the opposite side.
                    var value = Random.value;
                    enterPosition.SetStart().SetValue(Vector3.Lerp(new Vector3(0.5f, 2.3f, -28f), new Vector3(-0.5f, 2.3f, 28f), value));
                    exitPosition.SetTarget().SetValue(Vector3.Lerp(new Vector3(0.5f, 2.3f, -28f), new Vector3(-0.5f, 2.3f, 28f), 1f-value));

                    // The tween starts only after both fields are updated, so this run uses the
                    // new end points.
                    GetTween().SetStart();
                    break;
            }
        }
    }
}
