/*
 * Pulses the fly's body while the figure is shown. A repeating tween scales "fly_corpus" up to 1.1
 * with a sine-in ease, then back to 1 with a sine-out ease. OnShow starts it and OnHide pauses it.
 */
using UnityEngine;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
		public class DESflyCorpus : DESfigureAnim
		{
				protected override void Init()
				{
						GetFigure().OnShowEvent					+= OnShow;
						GetFigure().OnHideEvent					+= OnHide;

						// The state and its timeline are both set with SetRepeat(-1).
						GetTween().SetState(24f).SetRepeat(-1)	.SetTime().SetRepeat(-1)	.SetTrans("fly_corpus").SetProp(1.5f).SetEase(DESeasing.SineIn)		.SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one * 1.1f))
																																		.SetProp(1.0f)				 				.SetEase(DESeasing.SineOut)	.SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one));
				}

				private void OnShow(DESevent eventObject)
				{
						GetTween()				.SetStart();
				}
				private void OnHide(DESevent eventObject)
				{
						GetTween()				.SetPause();
				}
		}
}
