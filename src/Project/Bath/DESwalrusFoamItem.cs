/*
 * Spawns a foam bubble with a random size, position and tilt, then fades its sprite's alpha in and
 * back out. The bubble destroys its own object at the end of the fade. Update runs both phases of
 * the fade with one SmoothStep by swapping minimum and maximum and restarting startTime.
 * isFadingOut tells the destroy check which phase is running.
 */
using UnityEngine;
using landaRia.Utilities.Events;

namespace landaRia.Project.Bath
{
	public class DESwalrusFoamItem : MonoBehaviour
	{
		private tk2dSprite sprite;
		private float hideValue;
		private float showValue;
		private float inDuration;
		private float outDuration;
		
		private bool isFadingOut;
		private float startTime;
		private float duration;
		private float minimum;
		private float maximum;

		private void Awake()
		{
			hideValue = 0;
			showValue = Random.Range(0.25F, 0.65F);
			inDuration = Random.Range(0.1F, 0.8F);
			outDuration = Random.Range(0.5F, 2F);
			isFadingOut = false;
			
			sprite = GetComponent<tk2dSprite>();
			sprite.color = new Color(1, 1, 1, hideValue);
		
			float offset = sprite.GetBounds().extents.magnitude;
			
			startTime = Time.time;
			duration = inDuration;
			minimum = hideValue;
			maximum = showValue;
			float scaleX = Random.Range(offset * 0.5f, offset * 1.4f);
			float scaleY = Random.Range(scaleX * 0.5f, scaleX * 1.0f);
			
			transform.localScale = new Vector3(scaleX, scaleY, 0);
			transform.position = new Vector3(Random.Range(offset * 0.1f, offset * 1.3f), Random.Range(offset * 0.5f, offset * 1.2f), 0);
			
			Vector3 eulerAngle = transform.eulerAngles;
			eulerAngle.z = Random.Range(-45F, 45F);
			transform.eulerAngles = eulerAngle;
		}

		private void Update()
		{
			// This is normalized time, and SmoothStep clamps it to 0..1. For example, with
			// showValue 0.5 and inDuration 0.4, alpha reaches exactly 0.5 at 0.4 seconds, and the
			// bubble switches to fading out.
			float timer = (Time.time - startTime) / duration;
			float result = Mathf.SmoothStep(minimum, maximum, timer);
			sprite.color = new Color(1, 1, 1, result);
			if (result >= showValue)
			{
				minimum = showValue;
				maximum = hideValue;
				startTime = Time.time;
				duration = outDuration;
				isFadingOut = true;
			}
			else if (result <= 0.1F && isFadingOut)
			{
				// Alpha at or below 0.1 only counts while fading out, because the fade-in starts
				// at alpha 0 and would otherwise destroy the bubble on its first frame.
				DestroyObject(gameObject);
			}
		}
	}
}
