/*
 * Plays the frog's spring squash and stretch for each jump. Init builds one tween state per jump
 * kind: both scale Y with a bounce ease, and the normal one also drives a Z rotation through
 * rotationCalc. On a normal jump the rotation target comes from DESfrogJump's horizontal force. On
 * a high jump the spring is straightened first. An idle status starts nothing.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Living
{
	public class DESfrogSpring : DESfigureAnim
	{
		/// <summary>
		/// Rotation listener whose target is rewritten before each normal jump; it starts at 0.
		/// </summary>
		private DEStweenCalcFloat rotationCalc;

		#region
		/* PUBLIC */

		public DESfrogSpring()
		{

		}

		protected override void Init()
		{
			// get status

			GetStatus().OnStatusEvent += OnStatus;

			// set rotation calc

			rotationCalc = DEStween.Float()
			.SetType(DEStweenValue.rotZ)
			.SetStart().SetValue(0)
			.SetTarget().SetValue(0);

			// get tween

			GetTween()

			.SetState(DESfrogStatus.normal)
			.SetProp(0.5f)
			.SetEase(new DESeasingMethod(DESeasing.BounceOut))
			.SetListen(DEStweenListen.Target(DEStweenValue.scaleY, 1f, 0.2f))
			.SetListen(rotationCalc)

			.SetState(DESfrogStatus.high)
			.SetProp(0.5f)
			.SetEase(new DESeasingMethod(DESeasing.BounceOut))
			.SetListen(DEStweenListen.Target(DEStweenValue.scaleY, 1.3f, 0.2f));
		}
		
		#endregion
		/* PRIVATE */

		private void OnStatus(DESevent eventObject)
		{
			DESfrogStatus value = GetStatus().GetValue <DESfrogStatus>();

			if (value == DESfrogStatus.normal)
			{
				float distance = GetFigure <DESfrog>().GetAnim <DESfrogJump>().GetDistance();
				// The tilt leans against the jump direction: a force of 90 to the right gives -6
				// degrees, and -90 gives 6.
				rotationCalc.SetTarget().SetValue(-distance / 15);
			}
			else if (value == DESfrogStatus.high)
			{
				// The high tween has no rotation listener, so any tilt left from a normal jump is
				// cleared by hand.
				transform.localEulerAngles = Vector3.zero;
			}

			if (value != DESfrogStatus.idle)
			{
				// The tween state names match the status values, so the status selects the tween
				// directly.
				GetTween().SetSelect(value).SetStart();
			}
		}
	}
}
