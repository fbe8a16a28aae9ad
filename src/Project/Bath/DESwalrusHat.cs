/*
 * Pushes the hat's 2D rigidbody upward on each status change, harder as the status advances: 100
 * at idle, 150 at step01 and 250 at step02. Between status changes, the repeating timer's OnDelay
 * adds a random upward kick and a random spin.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	public class DESwalrusHat : DESfigureAnim
	{
		private Rigidbody2D walrusHat;

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			// Random kicks every 1 to 5 units, repeating; paused at idle and resumed at step02.
			GetInvoke().SetRandom(1, 5).SetRepeat().OnDelayEvent += OnDelay;
			
			walrusHat = GetTrans("walrus_hat").GetComponent<Rigidbody2D>();
		}

		private void OnStatus(DESevent eventObject)
		{
			DESwalrusStatus getStatus = GetStatus().GetValue<DESwalrusStatus>();
			if (getStatus == DESwalrusStatus.idle)
			{
				walrusHat.AddForce(Vector3.up * 100);
				GetInvoke().SetPause();
			}
			else if (getStatus == DESwalrusStatus.step01)
			{
				walrusHat.AddForce(Vector3.up * 150);
			}
			else if (getStatus == DESwalrusStatus.step02)
			{
				walrusHat.AddForce(Vector3.up * 250);
				GetInvoke().SetStart();
			}
		}
		
		private void OnDelay(DESevent eventObject)
		{
			// Timer kicks of 200 to 580 are larger than any status push.
			walrusHat.AddForce(Vector3.up * Random.Range(200F, 580F));
			// The torque is 2 to 15, with a coin-flip sign that spins the hat either way.
			walrusHat.AddTorque(Random.Range(02F, 15F) * (Random.value > 0.5F ? 1 : -1));
		}
	}
}
