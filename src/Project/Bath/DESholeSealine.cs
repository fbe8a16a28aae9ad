/*
 * Moves the sea line to the height for the level requested by the clip being shown. The position
 * saved in Init is the reference: swim lowers it by one unit, dive raises it by one, and any other
 * level returns to it. The move runs as a one-second BackOut-eased coroutine. Hiding pauses the
 * move, restores the saved position and sets the level to fly.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Core;

  using UnityEngine;

  public class DESholeSealine : DESfigureAnim
  {
    private DESholeLevel sealineLevel;
    private float sealineDistance = 1;

    /// <summary>
    /// The easing delegate is static, created on the first SetLevel call and shared by every
    /// instance.
    /// </summary>
    static DESeasingMethod backOutEasing;
    protected override void Init()
    {
      GetFigure().OnHideEvent += OnHide;
      DEScache.Position(DEScacheType.save, transform);
    }

    public void SetLevel(DESholeLevel paramLevel)
    {
      // A request for the level already set is ignored, so no new move is started.
      if (sealineLevel != paramLevel)
      {
        sealineLevel = paramLevel;

        Vector3 sealinePosition = DEScache.Position(DEScacheType.data, transform);

        if (sealineLevel == DESholeLevel.swim)
        {
          sealinePosition.y -= sealineDistance;
        }
        else
        if (sealineLevel == DESholeLevel.dive)
        {
          sealinePosition.y += sealineDistance;
        }

        if (backOutEasing == null)
        {
          backOutEasing = new DESeasingMethod(DESeasing.BackOut);
        }

        GetCoroutine().SetYield(DESroutine.Position(backOutEasing, transform, sealinePosition, 1.0f)).SetStart();
      }
    }
    private void OnHide(DESevent eventObject)
    {
      GetCoroutine().SetPause();
      DEScache.Position(DEScacheType.restore, transform);
      // With fly stored, a later swim or dive request is never skipped as a repeat.
      sealineLevel = DESholeLevel.fly;
    }
  }
}
