/*
 * One clip of the hole. When its animator enters show, it sets the shared sealine to this clip's
 * level. At audioTime into the hide state, it plays the figure's audio track named after the
 * current status string. Hiding the figure stops its animator.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Manager;

  using UnityEngine;

  public class DESholeClip : DESfigureAnim
  {
    /// <summary>
    /// Level sent to DESholeSealine when this clip shows; the default is swim.
    /// </summary>
    [SerializeField]
    private DESholeLevel seaLevel = DESholeLevel.swim;
    /// <summary>
    /// Offset within the hide state at which the time event fires and the sound plays.
    /// </summary>
    [SerializeField]
    private float audioTime;

    private DESholeSealine holeSealine;

    protected override void Init()
    {
      GetFigure().OnHideEvent += OnHide;

      GetMecanim().
          SetState(DESstateID.hide).SetEvent(audioTime, false).OnTimeEvent += OnTime;

      GetMecanim().OnStateEvent += OnState;
      holeSealine = GetParent<DESholeAnim>().GetAnim<DESholeSealine>();
    }

    private void OnState (DESevent<DESmecanim> eventObject)
    {
      if (eventObject.target.IsState (DESstateID.show))
      {
        holeSealine.SetLevel(seaLevel);
      }
    }


    private void OnTime(DESevent<DESmecanim> eventObject)
    {
      // Convert enum status to value
      string stateID = GetFigure().GetStatus().GetValue<string>();

      // Play any sounds
      GetFigure().GetAudio().SetTrack(stateID).SetPlay();
    }
    private void OnHide(DESevent eventObject)
    {
      GetMecanim().SetNone();
    }
  }
}
