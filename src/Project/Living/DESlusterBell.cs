/*
 * Shows the luster bell sprites and runs six looping rotation tweens on named transforms only
 * while the luster status is bell. Every other status hides the sprites and pauses the tweens.
 * Each of the three corpus transforms has a beater transform tweened alongside it.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Living
{
    public class DESlusterBell : DESfigureAnim
	{
        protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;

            // Sprite show and hide act on this object's own transform.
            GetSprite().SetTrans(transform);

            // Left corpus rotZ range is 315 to 355, middle 15 to -15, right 5 to 45. Each beater
            // uses -30 to 21. Corpus steps use durations 0.5 and 0.7, and beaters use 0.5 and 0.6.
            // Every segment repeats with -1.
            GetTween().SetState(5f).SetTime().SetTrans("luster_bellCorpusL").SetRepeat(-1).SetProp().SetDuration(0.5f, 0.7f).SetLoop(0).
            SetListen(landaRia.Utilities.Tween.DEStweenListen.Target(landaRia.Utilities.Tween.DEStweenValue.rotZ, 315f, 355f)).

            SetTime().SetTrans("luster_bellBeaterL").SetRepeat(-1).SetProp().SetDuration(0.5f, 0.6f).SetLoop(0).
            SetListen(landaRia.Utilities.Tween.DEStweenListen.Target(landaRia.Utilities.Tween.DEStweenValue.rotZ, -30f, 21f)).

            SetTime().SetTrans("luster_bellCorpusM").SetRepeat(-1).SetProp().SetDuration(0.5f, 0.7f).SetLoop(0).
            SetListen(landaRia.Utilities.Tween.DEStweenListen.Target(landaRia.Utilities.Tween.DEStweenValue.rotZ, 15f, -15f)).

            SetTime().SetTrans("luster_bellBeaterM").SetRepeat(-1).SetProp().SetDuration(0.5f, 0.6f).SetLoop(0).
            SetListen(landaRia.Utilities.Tween.DEStweenListen.Target(landaRia.Utilities.Tween.DEStweenValue.rotZ, -30f, 21f)).

            SetTime().SetTrans("luster_bellCorpusR").SetRepeat(-1).SetProp().SetDuration(0.5f, 0.7f).SetLoop(0).
            SetListen(landaRia.Utilities.Tween.DEStweenListen.Target(landaRia.Utilities.Tween.DEStweenValue.rotZ, 5f, 45f)).

            SetTime().SetTrans("luster_bellBeaterR").SetRepeat(-1).SetProp().SetDuration(0.5f, 0.6f).SetLoop(0).
            SetListen(landaRia.Utilities.Tween.DEStweenListen.Target(landaRia.Utilities.Tween.DEStweenValue.rotZ, -30f, 21f));
        }

		void OnStatus(DESevent eventObject)
		{
            // Idle and every other non-bell status fall into the else branch, so the bells are
            // visible only for the bell status.
            if (GetStatus().IsValue(DESlusterStatus.bell))
            {
                GetSprite().SetShow();
                GetTween().SetStart();
            }
            else
            {
                GetSprite().SetHide();
                GetTween().SetPause();
            }
        }
	}
}
