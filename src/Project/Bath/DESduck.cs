namespace landaRia.Project.Bath
{
  using Utilities.Core;
  using Utilities.Events;

  using global::System;

  /// <summary>
  /// Rubber duck figure that picks a random trick when tapped while idle.
  /// </summary>
  public class DESduck : DESfigure
  {
    private bool firstStatus;

    protected override void Init()
    {
      OnTouchEvent += OnTouch;

      //Initialize Enum
      GetStatus().SetEnum<DESduckStatus>();
    }
    private void OnTouch(DESevent eventObject)
    {
      // Taps during a running trick are ignored until the animation exits back to none.
      if (GetStatus().IsValue(DESduckStatus.none))
      {
        if (DEShouse.xmas == false)
        {
          //choose from standard states
          GetStatus().SetRandom(DESduckStatus.none, DESduckStatus.xmas);
        }
        else if (firstStatus == false)
        {
          //first time special states fronm none statu
          firstStatus = true;
          // Only the first idle tap with xmas on ignores none and the standard tricks, so it
          // always picks xmas.
          GetStatus().SetRandom(DESduckStatus.none, DESduckStatus.salto, DESduckStatus.moo, DESduckStatus.dive);
        }
        else
        {
          //keep same state
          GetStatus().SetRandom(DESduckStatus.none);
        }
      }
    }
  }
}
