/*
 * Shows and hides the duck's Christmas cap and collar sprites in step with the duck's status. Init
 * registers both sprites as hidden and subscribes to the status and hide events. A change to xmas
 * fades the sprites in, a return to none fades them out, and hiding the figure hides them at once.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using UnityEngine;

  using global::System;

  public class DESduckXmas : DESfigureAnim
  {
    // Set list of animated sprites
    private enum DESduckSprites { duck_xmas_cap, duck_xmas_collar }

    protected override void Init()
    {
      // Set status event
      GetStatus().OnStatusEvent += OnStatus;

      // Set duck Sprites
      GetSprite().SetEnum<DESduckSprites>().SetHide();

      // Set hide event
      GetFigure().OnHideEvent += OnHide;
    }
    private void OnStatus(DESevent eventObject)
    {
      // Convert enum status to value
      DESduckStatus stateID = GetStatus().GetValue<DESduckStatus>();

      // Statuses other than none and xmas match no case, so the sprites keep whatever fade they
      // already have.
      switch (stateID)
      {
        case DESduckStatus.none:
          GetSprite().SetFadeOut(0.2f);
          break;
        case DESduckStatus.xmas:
          GetSprite().SetFadeIn(0.2f, DESduckSprites.duck_xmas_cap, DESduckSprites.duck_xmas_collar);
          break;
      }
    }
    private void OnHide(DESevent eventObject)
    {
      GetSprite().SetHide();
    }
  }
}
