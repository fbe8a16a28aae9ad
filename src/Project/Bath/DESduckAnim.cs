namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Manager;

  using global::System;

  /// <summary>
  /// Maps duck statuses to animator states and plays each trick's sound at its timed event.
  /// </summary>
  public class DESduckAnim : DESfigureAnim
  {
    protected override void Init()
    {
      //Set Events

      GetStatus().OnStatusEvent += OnStatus;

      GetFigure().OnHideEvent += OnHide;
      GetFigure().OnSwitchEvent += OnSwitch;

      //Add states and create animator
      GetMecanim().
              SetState(DESduckStatus.moo).SetEvent(0, false).
              SetState(DESduckStatus.salto).SetEvent(0.06f, false).
              SetState(DESduckStatus.dive).SetEvent(0, false).
              SetState(DESduckStatus.xmas).SetEvent(0, false).
              OnTimeEvent += OnTime;

      // Exit returns the status to none, which is what lets the next tap start a new trick.
      GetMecanim().OnExitEvent += OnExit;
    }
    private void OnStatus(DESevent eventObject)
    {
      // Convert enum status to value
      Enum stateID = GetStatus().GetValue<DESduckStatus>();

      // Set new animation base on state id
      GetMecanim().SetState(stateID).SetPlay();
    }
    private void OnTime(DESevent<DESmecanim> eventObject)
    {
      // Play animation sounds on specific event
      if (eventObject.target.IsState(DESduckStatus.salto))
      {
        // Salto sound fires at 0.06 into the clip; the other tricks fire at 0.
        GetFigure().GetAudio().SetTrack(DESduckStatus.salto).SetPlay();
      }
      else if (eventObject.target.IsState(DESduckStatus.moo))
      {
        GetFigure().GetAudio().SetTrack(DESduckStatus.moo).SetPlay();
      }
      else if (eventObject.target.IsState(DESduckStatus.dive))
      {
        GetFigure().GetAudio().SetTrack(DESduckStatus.dive).SetPlay();
      }
      else if (eventObject.target.IsState(DESduckStatus.xmas))
      {
        GetFigure().GetAudio().SetTrack(DESduckStatus.xmas).SetPlay();
      }
    }
    private void OnExit(DESevent<DESmecanim> eventObject)
    {
      // Change status on exit event to idle
      GetStatus().SetValue(DESduckStatus.none);
    }
    private void OnHide(DESevent eventObject)
    {
      // Set no animation
      GetMecanim().SetNone();
    }
    private void OnSwitch(DESevent eventObject)
    {
      // Fade out animation on character change
      if (GetStatus().IsValue(DESduckStatus.none) == false)
      {
        // Only fade when a trick is running; an idle duck has nothing to fade out.
        GetMecanim().SetState(DESstateID.none).SetFade(0.3f).SetPlay();
      }
    }
  }
}
