/*
 * Island clip that also switches its two sprites by animator state: all hidden at none, only
 * corpus at show, and corpus plus submarine at hide.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Manager;


  public class DESholeIsland : DESholeClip
  {
    private enum DESholeIslandSprites { corpus, submarine }

    protected override void Post()
    {
      // The base runs first, then this class adds its own state handler beside the one
      // DESholeClip's Init subscribes.
      base.Post();
      // Both sprites stay hidden until the clip reaches show.
      GetSprite().SetEnum<DESholeIslandSprites>().SetHide();
      GetMecanim().OnStateEvent += OnState;
    }
    private void OnState(DESevent<DESmecanim> eventObject)
    {
      if (eventObject.target.IsState(DESstateID.none))
      {
        GetSprite().SetHide();
      }
      else if (eventObject.target.IsState(DESstateID.show))
      {
        GetSprite().SetDisplay(DESholeIslandSprites.corpus);
      }
      else if (eventObject.target.IsState(DESstateID.hide))
      {
        GetSprite().SetDisplay(DESholeIslandSprites.corpus, DESholeIslandSprites.submarine);
      }
    }
  }
}
