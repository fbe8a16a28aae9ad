/*
 * Breathes the puppet while the figure is shown. A repeating state-14 tween with props 3 and 0.5
 * changes the X scale of "puppet_torso" by 0.05 and moves the Z rotation of "puppet_armL" between
 * -3 and 0. Hiding pauses the tween.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	using UnityEngine;

	public class DESpuppetTorso : DESfigureAnim
	{
		protected override void Init()
		{
			GetFigure().OnShowEvent += OnShow;
			GetFigure().OnHideEvent += OnHide;

			GetTween().SetRepeat().SetState(14f)
				.SetProp(3f, 0.5f).SetRepeat().SetLoop(0f)
				.SetTrans("puppet_torso")
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Change(DEStweenValue.scaleX, 0.05f, true)})
				.SetTrans("puppet_armL")
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Target(DEStweenValue.rotZ, -3f, 0f)});
		}

		void OnShow(DESevent eventObject)
		{
			GetTween().SetStart();
		}
		void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
		}
	}
}
