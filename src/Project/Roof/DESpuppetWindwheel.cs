/*
 * Turns the windwheel through its 2D rigidbody. While shown, it gets a torque nudge of 5 in a
 * random direction every 6 to 15 seconds. Wakeup adds a torque of 200 and sneeze an impulse of
 * -10. Back in idle, a 2-second BackOut tween brakes the spin: it reads the current angular
 * velocity as its start and writes each value back until it reaches 0. When the tween exits, the
 * nudge timer restarts. Hiding stops the timer and the tween and zeroes the spin.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	using UnityEngine;

	public class DESpuppetWindwheel : DESfigureAnim
	{
		Rigidbody2D windwheelRigid;
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			GetInvoke().SetRandom(6f, 15f).SetRepeat().OnDelayEvent += OnDelay;
			// The getter supplies the start value from the rigidbody and the setter writes every
			// value back, so the tween acts on the physics body and not on a transform.
			iDEStweenCalc eventCalc = DEStween.Float().SetStart().SetGetter(GetStart).SetRepeat().SetTarget().SetValue(0f).SetSetter(SetApply);
			GetTween().SetProp(2f).SetEase(new DESeasingMethod(DESeasing.BackOut)).SetListen(new iDEStweenCalc[]{eventCalc}).OnExitEvent += OnExit;

			windwheelRigid = GetComponent<Rigidbody2D>();
		}

		void OnStatus(DESevent eventObject)
		{
			DESpuppetStatus status = GetStatus().GetValue<DESpuppetStatus>();
			switch (status)
			{
				case DESpuppetStatus.idle:
					// Braking runs only when the wheel is turning.
					if (Mathf.Abs(windwheelRigid.angularVelocity) > 0f)
					{
						GetTween().SetStart();
					}
					break;
				default:
					// A running brake would overwrite angularVelocity on every step and cancel the
					// new torque, so it is paused first.
					if (GetTween().IsRunning())
					{
						GetTween().SetPause();
					}
					if (status == DESpuppetStatus.wakeup)
					{
						windwheelRigid.AddTorque(200f);
					}
					else if (status == DESpuppetStatus.sneeze)
					{
						// Sneeze uses an impulse, a single velocity change, rather than the
						// continuous force used for wakeup.
						windwheelRigid.AddTorque(-10f, ForceMode2D.Impulse);
					}
					break;
			}
		}
		void OnShow(DESevent eventObject)
		{
			GetInvoke().SetStart();
		}
		void OnHide(DESevent eventObject)
		{
			GetInvoke().SetPause();
			GetTween().SetPause();
			windwheelRigid.angularVelocity = 0f;
		}
		void OnExit(DESevent eventObject)
		{
			GetInvoke().SetStart();
		}

		void OnDelay(DESevent eventObject)
		{
			// Random.value gives each direction roughly even odds.
			windwheelRigid.AddTorque(Random.value > 0.5f ? -5f : 5f);
		}

		/// <summary>
		/// The current angular velocity is always returned as the tween's start value.
		/// </summary>
		float? GetStart(iDEStweenCalc calcObject)
		{
			return windwheelRigid.angularVelocity;
		}
		void SetApply(iDEStweenCalc calcObject, float newValue)
		{
			windwheelRigid.angularVelocity = newValue;
		}
	}
}
