/*
 * Toggles the mirror's sound on touch. Each touch calls SetNext on the status, and the status
 * handler plays the audio on play and stops it on idle.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Manager;

  using global::System;

  public class DESmirror : DESfigure
  {
    protected override void Init()
    {
      OnTouchEvent += OnTouch;

      GetStatus().SetEnum<DESmirrorStatus>().OnStatusEvent += OnStatus;
    }
    private void OnStatus(DESevent eventObject)
    {
      // Convert enum status to value
      DESmirrorStatus stateID = GetStatus().GetValue<DESmirrorStatus>();

      // Any other DESmirrorStatus value leaves the audio as it is.
      switch (stateID)
      {
        case DESmirrorStatus.idle:
          GetAudio().SetStop();
          break;
        case DESmirrorStatus.play:
          GetAudio().SetPlay();
          break;
      }
    }
    private void OnTouch(DESevent eventObject)
    {
      GetStatus().SetNext();
    }
  }
}
