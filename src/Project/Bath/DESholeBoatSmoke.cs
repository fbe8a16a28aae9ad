/*
 * Runs the boat's smoke animation while the parent clip is in play or hide, and changes its speed
 * at random intervals. The parent DESholeClip's state events drive it: play or hide starts the
 * smoke and its timer, and none stops both. Hiding the figure pauses the timer.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Manager;

  using UnityEngine;

  public class DESholeBoatSmoke : DESfigureAnim
  {
    protected override void Init()
    {
      GetParent<DESholeClip>().GetMecanim().OnStateEvent += OnState;
      GetFigure().OnHideEvent += OnHide;

      GetInvoke().SetRandom(1, 5, null).SetRepeat(-1, null).OnDelayEvent += OnSmoke;
    }

    private void OnState(DESevent<DESmecanim> eventObject)
    {
      if (eventObject.target.IsState(DESstateID.play) || eventObject.target.IsState(DESstateID.hide))
      {
        GetMecanim().SetState(DESstateID.play).SetPlay();
        GetInvoke().SetStart();
      }
      else if (eventObject.target.IsState(DESstateID.none))
      {
        GetMecanim().SetNone();
        GetInvoke().SetPause();
      }
    }
    private void OnHide(DESevent eventObject)
    {
      GetInvoke().SetPause();
    }

    private void OnSmoke(DESevent eventObject)
    {
      // Each tick picks an animator speed between 0.2 and 1.5.
      GetMecanim().GetAnimator().speed = Random.Range(0.2f, 1.5f);
    }
  }
}
