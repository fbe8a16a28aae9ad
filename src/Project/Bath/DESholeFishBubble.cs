/*
 * Floats a bubble upward from the fish's mouth, wobbling sideways and growing until it rises past
 * the top. Awake picks random speeds and a maximum size. Each Update moves and grows the bubble,
 * and destroys it once local y is above 1.
 */
using UnityEngine;

namespace landaRia.Project.Bath
{
  public class DESholeFishBubble : MonoBehaviour
  {
    private float speedYpos;
    private float speedXpos;
    private float deltaXpos;
    private float speedScale;
    private float maxScale;

    private void Awake()
    {
      speedYpos = Random.Range(0.3f, 1.2f);
      speedXpos = Random.Range(2.0f, 10.0f);
      speedScale = Random.Range(0.1f, 1.0f);
      maxScale = Random.Range(0.3f, 1.2f);
      deltaXpos = Random.Range(0.005f, 0.015f);

      // Every bubble starts at 0.15 scale and grows by speedScale per second until its x scale
      // reaches maxScale.
      transform.localScale = new Vector3(0.15f, 0.15f, 0);

    }

    private void Update()
    {
      Vector3 tempPos = transform.localPosition;

      // The check reads the position from before this frame's move, so the rest of Update still
      // runs during the frame the destroy is requested.
      if (tempPos.y > 1)
      {
        DestroyObject(this.gameObject);
      }

      //update position.
      Vector3 thePosition = transform.localPosition;
      thePosition.y = thePosition.y + speedYpos * Time.deltaTime;
      // Sideways drift per frame is deltaXpos times a sine. With deltaXpos 0.01 the bubble shifts
      // at most 0.01 units in a frame, whatever the frame rate.
      thePosition.x = thePosition.x + deltaXpos * Mathf.Sin(Time.time * speedXpos);
      transform.localPosition = thePosition;

      //update scale
      if (transform.localScale.x < maxScale)
      {
        transform.localScale = transform.localScale + new Vector3(speedScale * Time.deltaTime, speedScale * Time.deltaTime, 0);
      }
    }
  }
}
