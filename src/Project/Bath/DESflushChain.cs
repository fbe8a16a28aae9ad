/*
 * Pulls the flush handle's 2D rigidbody when the figure's flush status becomes force. Init caches
 * the rigidbody of the child named flush_handle, and hiding the figure pauses the pull.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Core;

  using UnityEngine;

  using global::System;

  public class DESflushChain : DESfigureAnim
  {
    // Add rigidbody
    private Rigidbody2D flushRigidbody;

    protected override void Init()
    {
      GetStatus().OnStatusEvent += OnStatus;

      GetFigure().OnHideEvent += OnHide;

      // Find rigidbody
      flushRigidbody = GetTrans("flush_handle").GetComponent<Rigidbody2D>();
    }
    private void OnStatus(DESevent eventObject)
    {
      // The force is 1600 down plus 200 to a side picked by a coin flip. Random.value 0.7 gives
      // (200, -1600, 0) and 0.3 gives (-200, -1600, 0), applied for 0.9 seconds.
      if (GetStatus().IsValue(DESflushStatus.force))
      {
        // Create force to pull on flush
        Vector3 flushForce = Vector3.down * 1600 + (UnityEngine.Random.value > 0.5f ? Vector3.right : Vector3.left) * 200;

        GetCoroutine().SetYield(DESroutine.Force(DESroutineType.Duration, flushRigidbody, flushForce, 0.9f)).SetStart();
      }
    }

    private void OnHide(DESevent eventObject)
    {
      GetCoroutine().SetPause();
    }
  }
}
