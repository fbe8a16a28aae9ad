namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Core;

  using UnityEngine;


  /// <summary>
  /// Flush handle with a physics body; a tap pulls it and sets the toilet to flush.
  /// </summary>
  public class DESflush : DESfigure
  {
    // Add variables
    private Transform flushContent;

    // Add toilet figure to change
    private DEStoilet toiletFigure;

    protected override void Init()
    {
      // Listen for touches on the flush
      this.OnTouchEvent += OnTouch;

      // Set flush statuses
      GetStatus().SetEnum<DESflushStatus>().OnStatusEvent += OnStatus;
      this.OnShowEvent += OnShow;
      this.OnHideEvent += OnHide;

      // Add flush rigidbody
      flushContent = GetTrans("content");

      // Disable rigidbody state
      DESrigidbody.Enable(flushContent, false, true);

      // Save rigidbody transform positions
      DESrigidbody.Position(DEScacheType.save, flushContent, true);
      // Saved poses are restored on hide so every showing starts from the same pose.
      DESrigidbody.Rotation(DEScacheType.save, flushContent, true);

      // Add the toilet figure to change
      toiletFigure = GetRoom().GetFigure<DEStoilet>();
    }
    private void OnStatus(DESevent eventObject)
    {
      // Only the force status triggers sound and toilet; other statuses do nothing here.
      if (GetStatus().IsValue(DESflushStatus.force) == true)
      {
        // Play flush sound on targeting the flush
        GetAudio().SetPlay();

        // Change toilet state on flush
        toiletFigure.GetStatus().SetValue(DEStoiletStatus.flush);
      }

    }
    private void OnTouch(DESevent eventObject)
    {
      // Only an idle flush advances, so repeated taps cannot stack pulls.
      if (GetStatus().IsValue(DESflushStatus.idle) == true)
      {
        GetStatus().SetNext();
      }
    }
    private void OnShow(DESevent eventObject)
    {
      DESrigidbody.Enable(flushContent, true, true);
    }
    private void OnHide(DESevent eventObject)
    {
      DESrigidbody.Enable(flushContent, false, true);
      // Physics is disabled before restoring the pose so the restored values are not moved again.
      DESrigidbody.Position(DEScacheType.restore, flushContent, true);
      DESrigidbody.Rotation(DEScacheType.restore, flushContent, true);
    }
  }
}
