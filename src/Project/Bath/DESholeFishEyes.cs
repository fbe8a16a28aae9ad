/*
 * Blinks the fish's eyes while the parent clip plays. The delay queue pairs the closed sprite with
 * a random 3 to 6 second wait and the open sprite with 1.3 seconds, and each delay displays the
 * sprite it carries. The parent's play state triggers open and starts the queue; hide triggers
 * open and pauses it. Hiding the figure also pauses it.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Manager;

  public class DESholeFishEyes : DESfigureAnim
  {
    private enum DESholeFishEyesSprites { open, closed }

    protected override void Init()
    {
      GetParent<DESholeClip>().GetMecanim().OnStateEvent += OnState;

      // Hide sprites
      GetFigure().OnHideEvent += OnHide;

      // Add sprite list
      GetSprite().SetEnum<DESholeFishEyesSprites>();

      // Add sprite delays
      GetInvoke().SetQueue(-1).SetRandom(3, 6, DESholeFishEyesSprites.closed)
                              .SetDelay(1.3f, DESholeFishEyesSprites.open).OnDelayEvent += OnDelay;
    }
    private void OnState(DESevent<DESmecanim> eventObject)
    {
      if (eventObject.target.IsState(DESstateID.play))
      {
        GetInvoke().SetTrigger(DESholeFishEyesSprites.open).SetStart();
      }
      else if (eventObject.target.IsState(DESstateID.hide))
      {
        GetInvoke().SetTrigger(DESholeFishEyesSprites.open).SetPause();
      }
    }
    private void OnDelay(DESevent<DESinvoke> eventObject)
    {
      // The invoke's value is the sprite enum queued with the delay that just fired.
      GetSprite().SetDisplay(eventObject.target.GetValue());
    }

    private void OnHide(DESevent eventObject)
    {
      GetInvoke().SetPause();
    }
  }
}
