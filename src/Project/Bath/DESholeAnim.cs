/*
 * Gently tilts and bobs the hole's animation root while the figure is shown. Init saves the
 * transform and queues the Update iterator on the coroutine. Showing starts it; hiding pauses it
 * and restores the saved transform.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Core;

  using UnityEngine;

  using global::System.Collections;

  public class DESholeAnim : DESfigureAnim
  {
    protected override void Init()
    {
      GetFigure().OnShowEvent += OnShow;
      GetFigure().OnHideEvent += OnHide;
      GetCoroutine().SetYield(Update());

      DEScache.Move(DEScacheType.save, transform);
    }
    private void OnShow(DESevent eventObject)
    {
      GetCoroutine().SetStart();
    }
    private void OnHide(DESevent eventObject)
    {
      GetCoroutine().SetPause();
      DEScache.Move(DEScacheType.restore, transform);
    }
    private IEnumerable Update()
    {
      float rotationAngle = 3;
      float rotationPeriod = 2;

      float positionSpeed = 0.5f;
      float positionDistance = 0.06f;

      float startTime = Time.time;

      while (true)
      {
        float timeFactor = Time.time - startTime;
        // Tilt is the sine of elapsed seconds divided by 2, times 3 degrees, so it stays within
        // plus or minus 3. At 3.14 s, sin(1.57) ≈ 1 gives 3 degrees, and one full sway takes about
        // 12.6 s.
        float phase = timeFactor != 0 ? Mathf.Sin(timeFactor / rotationPeriod) : 0;
        transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, phase * rotationAngle));

        //up/down effect
        Vector3 tempPos = transform.localPosition;
        // y is assigned, not added, so it swings between -0.06 and 0.06 around zero, with a period
        // of 2π/0.5 ≈ 12.6 s.
        tempPos.y = Mathf.Sin(timeFactor * positionSpeed) * positionDistance;

        transform.localPosition = tempPos;

        yield return null;
      }
    }
  }
}
