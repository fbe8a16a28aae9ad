/*
 * Moves walrus pupils toward one shared random gaze target. The first instance to run Init becomes
 * the static Manager, and only it configures the timer on status changes and computes targets on
 * timer ticks. Every instance, the manager included, listens to the manager's event and moves its
 * own pupil to that target over its own moveDuration. Status changes also start shake coroutines,
 * and hiding restores the cached start position.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Core;

namespace landaRia.Project.Bath
{
	public class DESwalrusPupil : DESfigureAnim
	{
		public event DESrefererDelegate<DESwalrusPupil, Vector2> OnManagerEvent;
		/// <summary>
		/// This field is shared by all instances and is set once, by whichever instance runs Init
		/// while it is still null.
		/// </summary>
		private static DESwalrusPupil Manager;

		private Transform walrusPupil;
		/// <summary>
		/// Target offsets use shakeMaximum plus 0.02, so each target lies within 0.04 of the cached
		/// position.
		/// </summary>
		private float shakeMaximum = 0.02f;
		private float moveDuration;

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			if (Manager == null)
			{
				Manager = this;
				GetStatus().OnStatusEvent += OnConfig;
				GetInvoke().OnDelayEvent += OnDelay;
			}
			Manager.OnManagerEvent += OnManager;
			
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;
			
			walrusPupil = GetTrans(0);
			// Caches the start position, which step02 and OnHide restore and from which OnDelay
			// builds targets.
			DEScache.Position(DEScacheType.save, walrusPupil);
		}
		
		private void OnStatus(DESevent eventObject)
		{
			DESwalrusStatus getStatus = GetStatus().GetValue<DESwalrusStatus>();
			if (getStatus == DESwalrusStatus.idle)
			{
				if (!GetFigure().IsHidden())
				{
					// Moves to shared targets take 2 units at idle and 1 at step01, so the eyes
					// dart faster as the walrus speeds up.
					moveDuration = 2F;
					GetCoroutine().SetYield(DESroutine.Shake(
						DESroutineType.Out, walrusPupil, shakeMaximum, 0.2F, 0.5F)).SetStart();
				}
			}
			else if (getStatus == DESwalrusStatus.step01)
			{
				moveDuration = 1F;
			}
			else if (getStatus == DESwalrusStatus.step02)
			{
				DEScache.Position(DEScacheType.restore, walrusPupil);
				GetCoroutine().SetYield(DESroutine.Shake(
					DESroutineType.Repeat, walrusPupil, shakeMaximum, 0.05F, 1F)).SetStart();
			}
		}

		private void OnConfig(DESevent eventObject)
		{
			DESwalrusStatus getStatus = GetStatus().GetValue<DESwalrusStatus>();
			if (getStatus == DESwalrusStatus.idle)
			{
				GetInvoke().SetRandom(1, 8).SetRepeat().SetStart();
			}
			else if (getStatus == DESwalrusStatus.step01)
			{
				GetInvoke().SetRandom(0.2F, 4).SetRepeat();
			}
			else if (getStatus == DESwalrusStatus.step02)
			{
				GetInvoke().SetPause();
			}
		}
		
		private void OnShow(DESevent eventObject)
		{
			GetInvoke().SetStart();
		}

		private void OnHide(DESevent eventObject)
		{
			GetInvoke().SetPause();
			GetCoroutine().SetPause();
			DEScache.Position(DEScacheType.restore, walrusPupil);
		}
		
		private void OnDelay(DESevent eventObject)
		{
			// Every pupil receives this same vector, built from the manager's own cached position.
			// For example, a cached position of (1, 2) plus an offset of length up to 0.04.
			Vector2 getDataPosition = (Vector2)DEScache.Position(DEScacheType.data, walrusPupil) + 
				Random.insideUnitCircle * (shakeMaximum + 0.02F);
			if (OnManagerEvent != null)
			{
				OnManagerEvent(new DESreferer<DESwalrusPupil, Vector2>(DESwalrusEvents.OnManager, this, getDataPosition));
			}
		}
		
		private void OnManager(DESreferer<DESwalrusPupil, Vector2> eventObject)
		{
			GetCoroutine().SetYield(DESroutine.Position(
				new DESeasingMethod(DESeasing.Linear), walrusPupil, 
					eventObject.referer, moveDuration)).SetStart();
		}
	}
}
