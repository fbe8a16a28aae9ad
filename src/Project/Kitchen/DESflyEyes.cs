/*
 * Shakes the fly's pupils when status becomes play. The tween shakes only the left pupil around
 * its rest position. Its setter callback, SetApply, moves the right pupil by 40% of the left
 * pupil's offset. Hiding pauses the tween and puts both pupils back at the rest positions captured
 * in Init.
 */
using UnityEngine;

using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{		
		public class DESflyEyes: DESfigureAnim
		{
				private Transform		pupilLeft;
				private Transform		pupilRight;
				/// <summary>
				/// Rest positions captured in Init; they are the shake centre, the base for
				/// SetApply, and the reset target.
				/// </summary>
				private	Vector3	 positionLeft;
				private	Vector3	 positionRight;

				protected override void Init()
				{
						GetStatus().OnStatusEvent					+= OnStatus;
						GetFigure().OnHideEvent						+= OnHide;

						pupilLeft												= GetTrans("fly_eyesPupilL");
						pupilRight											= GetTrans("fly_eyesPupilR");

						positionLeft										= pupilLeft.localPosition;
						positionRight									= pupilRight.localPosition;

						GetTween().SetProp(0.3f,0.1f).SetRepeat(10).SetTrans(pupilLeft).SetListen(DEStweenListen.Shake(0.07f,positionLeft)).SetListen(DEStweenListen.Setter(SetApply));
				}

				private void OnStatus(DESevent eventObject)
				{
						switch(GetStatus().GetValue<DESflyStatus>())
						{
								case DESflyStatus.play:
										// Only play starts the shake; other statuses leave it
										// running.
										GetTween().SetStart();
										break;
						}
				}
				// OnHide
				private void OnHide(DESevent eventObject)
				{
						GetTween()				.SetPause();
						pupilLeft.localPosition		= positionLeft;
						pupilRight.localPosition	= positionRight;
				}

				public void SetApply(iDEStweenCalc calcObject, float newValue)
				{
						Vector3		offset			= pupilLeft.localPosition - positionLeft;
						// A left offset of (0.05, -0.02) moves the right pupil by (0.02, -0.008)
						// from its rest position.
						pupilRight.localPosition= positionRight + ( ( offset ) * 0.4f );
				}
		}
}
