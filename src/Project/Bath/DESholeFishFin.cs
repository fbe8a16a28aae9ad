namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Manager;
  using Utilities.Core;

  using UnityEngine;

  /// <summary>
  /// Fish fin that swings randomly while the clip plays.
  /// </summary>
  public class DESholeFishFin : DESfigureAnim
  {
    private Transform fishFin;

    protected override void Init()
    {
      GetParent<DESholeClip>().GetMecanim().OnStateEvent += OnState;

      GetFigure().OnHideEvent += OnHide;
      // Every 4 to 12 seconds, repeating indefinitely, a new fin swing starts.
      GetInvoke().SetRandom(4.0f, 12.0f, null).SetRepeat(-1, null).OnDelayEvent += OnDelay;

      fishFin = GetTrans(0);
    }
    private void OnState(DESevent<DESmecanim> eventObject)
    {
      if (eventObject.target.IsState(DESstateID.play))
      {
        GetInvoke().SetTrigger().SetStart();
      }
      else if (eventObject.target.IsState(DESstateID.hide))
      {
        GetInvoke().SetPause();
      }
    }
    private void OnDelay(DESevent eventObject)
    {
      float moveSpeed = UnityEngine.Random.Range(20.0f, 80.0f);
      float maxAngle = UnityEngine.Random.Range(10.0f, 30.0f);
      float swingDuration = UnityEngine.Random.Range(0.5f, 2.0f);

      // Each swing is a twitch: maxAngle is the angle (10 to 30), moveSpeed the speed
      // (20 to 80) and swingDuration the seconds it lasts (0.5 to 2), then the fin is put back.
      GetCoroutine().SetYield(DESroutine.Swing(DESroutineType.Duration, fishFin, maxAngle, moveSpeed, swingDuration, true)).SetStart();
    }

    private void OnHide(DESevent eventObject)
    {
      GetInvoke().SetPause();
    }
  }
}
