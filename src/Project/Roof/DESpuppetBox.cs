/*
 * Kicks the puppet's 2D rigidbody on each status change, using the default force mode.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Audio;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using UnityEngine;

	public class DESpuppetBox : DESfigureAnim
	{
		Rigidbody2D puppetRigidbody;
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			
			puppetRigidbody = GetComponent<Rigidbody2D>();
		}
		void OnStatus(DESevent eventObject)
		{
			DESpuppetStatus status = GetStatus().GetValue<DESpuppetStatus>();
			switch (status)
			{
				case DESpuppetStatus.wakeup:
					// Wakeup adds a random upward force of 500..1000 and a positive torque of
					// 90..180.
					puppetRigidbody.AddForce(Vector3.up * Random.Range(500f, 1000f));
					puppetRigidbody.AddTorque(Random.Range(90f, 180f)); break;
				case DESpuppetStatus.sneeze:
					// Sneeze adds a fixed upward force of 600 and a negative torque of -180..-90,
					// so the box spins the other way from wakeup.
					puppetRigidbody.AddForce(Vector3.up * 600f);
					puppetRigidbody.AddTorque(Random.Range(-180f, -90f)); break;
			}
		}
	}
}
