/*
 * Steps a hole in the bath through a series of animated clips, one per status, and advances
 * whenever the current clip finishes. The status, read as a string, selects the child DESholeClip
 * whose name contains it. Touching plays that clip's hide state. When the clip's animator reaches
 * none, OnState moves the status on, going from island back to boat. Showing the figure starts at
 * boat, hiding it clears the current clip, and switching figures runs a pending hide at five times
 * speed.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Manager;

  using global::System.Collections.Generic;

  public class DEShole : DESfigure
  {
    private List<DESholeClip> holeClips;
    private DESholeClip holeCurrent;

    protected override void Init()
    {
      //Add listeners to the figure. (table button etc)
      OnTouchEvent += OnTouch;

      //Add listeners to the figure states.
      GetStatus().SetEnum<DESholeStatus>().OnStatusEvent += OnStatus;
      OnShowEvent += OnShow;
      OnHideEvent += OnHide;
      OnSwitchEvent += OnSwitch;

      //get reference(s) than add listeners.
      holeClips = GetAnim<DESholeAnim>().GetChildren<DESholeClip>();

      foreach (DESholeClip holeClip in holeClips)
      {
        // Every clip's state changes reach OnState, which checks holeCurrent rather than the clip
        // that raised the event.
        holeClip.GetMecanim().OnStateEvent += OnState;
      }
    }
    //- ONEVENT - 

    //show or hide the selected mask.
    private void OnStatus(DESevent eventObject)
    {
      //obtain current status.
      string statusName = GetStatus().GetValue<string>();

      //display the correct selected mask. name starts with capital
      foreach (DESholeClip holeClip in holeClips)
        if (holeClip.name.Contains(statusName))
        {
          // Only the first clip whose name contains the status text is used; if no clip matches,
          // holeCurrent keeps the previous clip.
          holeCurrent = holeClip;
          // Speed goes back to 1 here because OnSwitch may have left it at 5.
          holeCurrent.GetMecanim().GetAnimator().speed = 1.0f;
          holeCurrent.GetMecanim().SetState(DESstateID.show).SetPlay();
          break;
        }
    }
    //Hide the current selected mask.
    private void OnTouch(DESevent eventObject)
    {
      if (holeCurrent != null)
      {
        // A hide starts only from show or play, so taps during a hide, or before a clip is chosen,
        // do nothing.
        if (holeCurrent.GetMecanim().IsState(DESstateID.show) || holeCurrent.GetMecanim().IsState(DESstateID.play))
        {
          //play hide animation.
          holeCurrent.GetMecanim().SetState(DESstateID.hide).SetFade(0.3f).SetPlay();
        }
      }
    }
    private void OnShow(DESevent eventObject)
    {
      GetStatus().SetValue(DESholeStatus.boat);
    }
    private void OnHide(DESevent eventObject)
    {
      // With holeCurrent cleared, later touches and state events do nothing until a status picks a
      // clip again.
      holeCurrent = null;
    }

    private void OnSwitch(DESevent eventObject)
    {
      if (holeCurrent != null && holeCurrent.GetMecanim().IsState(DESstateID.hide) == true)
      {
        holeCurrent.GetMecanim().GetAnimator().speed = 5;
      }
    }
    private void OnState(DESevent<DESmecanim> eventObject)
    {
      if (holeCurrent != null)
        if (holeCurrent.GetMecanim().IsState(DESstateID.none) == true)
        {
          // Island is treated as the last stop: instead of SetNext, the status returns to boat.
          if (GetStatus().IsValue(DESholeStatus.island) == true)
          {
            GetStatus().SetValue(DESholeStatus.boat);
          }
          else
          {
            GetStatus().SetNext();
          }
        }
    }
  }
}
