/*
 * Watches the moth's physics flight while the hatbox plays. A per-frame coroutine marks the moth
 * as flying above Y 0.1 and tracks its peak height. Once the moth starts to fall, it stops the
 * spin below Y 0.2 and tweens the rotation back to 0; the end of that tween sets the moth to idle.
 * Hatbox idle only raises a flag, so the coroutine pauses itself the next time the moth is
 * resting.
 */
using System.Collections;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	public class DESmothBody : DESfigureAnim
	{
		private Rigidbody2D mothRigidbody;

		/// <summary>
		/// Highest Y seen in the current flight, 0 while resting, and -1 as a marker once the moth
		/// has started to descend.
		/// </summary>
		private float mothPositionY;

		/// <summary>
		/// Deferred stop: checked only in the resting branch of WatchFlight, so the coroutine is
		/// never paused mid-flight.
		/// </summary>
		private bool stopCoroutine;

		protected override void Init()
		{
			this.GetRoom().GetFigure<DEShatbox>().GetStatus().OnStatusEvent += this.OnStatus;
			this.GetFigure().OnHideEvent += this.OnHide;
			// The exit handler sets the moth status to idle, so idle comes only after the moth has
			// been turned upright.
			this.GetTween().SetProp(0.5f).SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 0f)).OnExitEvent += this.OnExit;
			this.GetCoroutine().SetYield(this.WatchFlight());
			DEScache.Move(DEScacheType.save, base.transform);
			this.mothRigidbody = base.GetComponent<Rigidbody2D>();
		}
		private void OnStatus(DESevent<DESstatus> eventObject)
		{
			DEShatboxStatus hatboxStatus = eventObject.target.GetValue<DEShatboxStatus>();
			if (hatboxStatus == DEShatboxStatus.idle)
			{
				this.stopCoroutine = true;
				return;
			}
			if (hatboxStatus != DEShatboxStatus.play)
			{
				return;
			}
			// Resets the peak tracker so a new play session starts from the ground.
			this.mothPositionY = 0f;
			this.stopCoroutine = false;
			this.GetCoroutine().SetStart();
		}
		private void OnHide(DESevent eventObject)
		{
			this.GetTween().SetPause();
			this.GetCoroutine().SetPause();
			DEScache.Move(DEScacheType.restore, base.transform);
		}
		private void OnExit(DESevent eventObject)
		{
			this.GetStatus().SetValue(DESmothStatus.idle);
		}
		private IEnumerable WatchFlight()
		{
			while (true)
			{
				if (base.transform.localPosition.y > 0.1f)
				{
					this.GetStatus().SetValue(DESmothStatus.fly);
					if (this.mothPositionY != -1f)
					{
						// While rising or at the peak, any running upright tween is paused so it
						// does not fight the flight.
						this.GetTween().SetPause();
						if (this.mothPositionY < base.transform.localPosition.y)
						{
							this.mothPositionY = base.transform.localPosition.y;
						}
						else if (this.mothPositionY > base.transform.localPosition.y)
						{
							// Any drop below the stored peak switches to the -1 descending marker,
							// and peak tracking stops until the moth lands.
							this.mothPositionY = -1f;
						}
					}
					else if (base.transform.localPosition.y < 0.2f && this.mothRigidbody.angularVelocity != 0f)
					{
						// Clearing the spin before starting the tween keeps physics from turning
						// the body while the tween rotates it. Because the check needs non-zero
						// spin, the tween is not restarted on every frame.
						this.mothRigidbody.angularVelocity = 0f;
						this.GetTween().SetStart();
					}
				}
				else
				{
					// At or below 0.1 the flight is over, so the tracker resets and the next lift
					// starts a new peak.
					this.mothPositionY = 0f;
					if (this.stopCoroutine)
					{
						this.stopCoroutine = false;
						this.GetCoroutine().SetPause();
					}
				}
				yield return null;
			}
		}
	}
}
