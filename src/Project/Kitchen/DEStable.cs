/*
 * Makes the table hop when touched. Init caches its Rigidbody2D and registers OnTouch with
 * DESinput under "touch"; each accepted touch adds an upward impulse and a spin of random sign.
 */
using landaRia.System.Frame;
using landaRia.System.Client;
using landaRia.Utilities.Events;
using HedgehogTeam.EasyTouch;
using UnityEngine;

namespace landaRia.Project.Kitchen
{
	public class DEStable : DESgroup
	{
		private Rigidbody2D rigidBody;

		protected override void Init()
		{
			rigidBody = GetComponent<Rigidbody2D>();
			DESinput.Instance.SetFind(transform, "touch", OnTouch, DESinputEvents.OnTouch);
		}

		private void OnTouch(DESreferer<Collider2D, Gesture> eventObject)
		{
			// Touches are ignored while the local y is 0.3 or higher, so repeated taps cannot
			// stack impulses while the table is raised.
			if(rigidBody.transform.localPosition.y < 0.3f)
			{
				rigidBody.AddForce(Vector3.up * 0.2f, ForceMode2D.Impulse);
				rigidBody.AddTorque(UnityEngine.Random.value > 0.5f ? -0.3f : 0.3f, ForceMode2D.Impulse);
			}
		}
	}
}
