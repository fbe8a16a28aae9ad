/*
 * Wiggles one leg with a tween group chosen by the spider status, using the public duration, rotZ
 * and scaleX set per leg. Idle and play both change rotation by rotZ and x scale by scaleX, while
 * tarzan changes only the scale. Showing the parent starts the idle group, and hiding it pauses
 * the leg.
 */
using UnityEngine;

using landaRia.Utilities;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;


namespace landaRia.Project.Roof
{
	public class DESspiderLeg : DESfigureAnim
	{
		public float 	duration;
		public float	rotZ;
		public float	scaleX;

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;


			// Each group lasts ten times duration, so 0.3 gives 3.0. The step value is duration
			// itself, halved to 0.15 in play so the legs move faster.
			GetTween()
				.SetState(DESspiderStatus.idle)
				.SetDuration(duration * 10.0f)
				.SetRepeat()
				.SetProp(duration)
				.SetRepeat()
				.SetLoop(0.0f)
				.SetListen(DEStweenListen.Change(DEStweenValue.rotZ, rotZ, repeatValue:false))
				.SetListen(DEStweenListen.Change(DEStweenValue.scaleX, scaleX, repeatValue:false))
				.SetState(DESspiderStatus.play)
				.SetDuration(duration * 10.0f)
				.SetRepeat()
				.SetProp(duration/2.0f)
				.SetRepeat()
				.SetLoop(0.0f)
				.SetListen(DEStweenListen.Change(DEStweenValue.rotZ, rotZ, repeatValue:false))
				.SetListen(DEStweenListen.Change(DEStweenValue.scaleX, scaleX, repeatValue:false))
				.SetState(DESspiderStatus.tarzan)
				.SetDuration(duration * 10.0f)
				.SetRepeat()
				.SetProp(duration)
				.SetRepeat()
				.SetLoop(0.0f)
				.SetListen(DEStweenListen.Change(DEStweenValue.scaleX, scaleX, repeatValue:false));
		}


		void OnStatus(DESevent eventObject)
		{
			DESspiderStatus status = GetStatus().GetValue<DESspiderStatus>();

			// Each status change selects the group for the new value and starts it.
			GetTween().SetSelect(status).SetStart();
		}


		void OnShow(DESevent eventObject)
		{
			GetTween().SetSelect(DESspiderStatus.idle).SetStart();
		}


		void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
		}

	}

}
