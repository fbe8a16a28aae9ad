/*
 * Swings the mirror while it is shown. Init queues a repeating swing of the transform with
 * arguments 5, 2 and 1 and saves its rotation. Showing starts the swing; hiding pauses it and
 * restores the rotation.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Core;

  public class DESmirrorAnim : DESfigureAnim
  {
    protected override void Init()
    {
      GetFigure().OnShowEvent += OnShow;
      GetFigure().OnHideEvent += OnHide;

      GetCoroutine().SetYield(DESroutine.Swing(DESroutineType.Repeat, transform, 5, 2, 1));

      DEScache.Rotation(DEScacheType.save, transform);
    }

    private void OnShow(DESevent eventObject)
    {
      GetCoroutine().SetStart();
    }
    private void OnHide(DESevent eventObject)
    {
      GetCoroutine().SetPause();
      DEScache.Rotation(DEScacheType.restore, transform);
    }
  }
}
