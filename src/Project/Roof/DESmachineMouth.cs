/*
 * Drives eight mouth parts, four top (t0–t3) and four bottom (b0–b3), up and down along Y
 * according to the machine status. Init builds three tweens: a default one that eases every part
 * to its target, a looping police wave, and a two-stage xmas move. OnStatus turns the status into
 * one factor per part, scales it into a Y target and starts the matching tween. When the default
 * tween ends, OnExit chains into the police wave, but only while the status is still police.
 * OnHide pauses the motion and snaps the parts closed.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;
namespace landaRia.Project.Roof
{
	public class DESmachineMouth : DESfigureAnim
	{
		/// <summary>
		/// Static, so every mouth instance shares one easing object; Init creates it lazily the
		/// first time any instance needs it.
		/// </summary>
		private static DESeasingMethod easingCircInOut;

		/// <summary>
		/// Index 0–3 maps to t0–t3 and 4–7 to b0–b3; the default and xmas tweens both listen to
		/// these same objects, so OnStatus retargets both at once.
		/// </summary>
		public DEStweenCalcFloat[] tweenList = new DEStweenCalcFloat[8];

		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetFigure().OnHideEvent += this.OnHide;
			for (int i = 0; i < 8; i++)
			{
				// The initial value is only a placeholder; in this class the default tween is
				// started only from OnStatus, after its loop has overwritten every target.
				this.tweenList[i] = DEStweenListen.Target(DEStweenValue.posY, 1f, true);
			}
			DEStween tween = this.GetTween().SetProp(0.5f);
			if (easingCircInOut == null)
			{
				easingCircInOut = new DESeasingMethod(DESeasing.CircInOut);
			}
			tween.SetEase(DESmachineMouth.easingCircInOut).SetTrans("t0").SetListen(this.tweenList[0]).SetTrans("t1").SetListen(this.tweenList[1]).SetTrans("t2").SetListen(this.tweenList[2]).SetTrans("t3").SetListen(this.tweenList[3]).SetTrans("b0").SetListen(this.tweenList[4]).SetTrans("b1").SetListen(this.tweenList[5]).SetTrans("b2").SetListen(this.tweenList[6]).SetTrans("b3").SetListen(this.tweenList[7]).OnExitEvent += this.OnExit;
			// Each part swings between its own Y pair with its own loop offset: top 0, 0.166,
			// 0.333, 0.5 and bottom 0.5, 0.166, 0.333, 0. The pairs are the police factors times
			// 0.15, rounded (1.466 × 0.15 ≈ 0.22, 0.666 × 0.15 ≈ 0.1), so the wave picks up where
			// the default tween left each part.
			this.GetTween(DESmachineStatus.police).SetRepeat(-1).SetTime().SetProp(0.5f).SetRepeat(5).SetLoop(0f).SetTrans("t0").SetListen(DEStweenListen.Target(DEStweenValue.posY, -0.22f, -0.1f)).SetTime().SetProp(0.5f).SetRepeat(5).SetLoop(0.166f).SetTrans("t1").SetListen(DEStweenListen.Target(DEStweenValue.posY, -0.22f, -0.1f)).SetTime().SetProp(0.5f).SetRepeat(5).SetLoop(0.333f).SetTrans("t2").SetListen(DEStweenListen.Target(DEStweenValue.posY, -0.22f, -0.1f)).SetTime().SetProp(0.5f).SetRepeat(5).SetLoop(0.5f).SetTrans("t3").SetListen(DEStweenListen.Target(DEStweenValue.posY, -0.22f, -0.1f)).SetTime().SetProp(0.5f).SetRepeat(5).SetLoop(0.5f).SetTrans("b0").SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.22f, 0.1f)).SetTime().SetProp(0.5f).SetRepeat(5).SetLoop(0.166f).SetTrans("b1").SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.1f, 0.22f)).SetTime().SetProp(0.5f).SetRepeat(5).SetLoop(0.333f).SetTrans("b2").SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.1f, 0.22f)).SetTime().SetProp(0.5f).SetRepeat(5).SetLoop(0f).SetTrans("b3").SetListen(DEStweenListen.Target(DEStweenValue.posY, 0.22f, 0.1f));
			// Both stages move all eight parts to the shared tweenList targets: first with prop
			// 0.5, loop 0 and repeat 2, then with prop 1.
			this.GetTween(DESmachineStatus.xmas).SetProp(0.5f).SetLoop(0f).SetRepeat(2).SetTrans("t0").SetListen(this.tweenList[0]).SetTrans("t1").SetListen(this.tweenList[1]).SetTrans("t2").SetListen(this.tweenList[2]).SetTrans("t3").SetListen(this.tweenList[3]).SetTrans("b0").SetListen(this.tweenList[4]).SetTrans("b1").SetListen(this.tweenList[5]).SetTrans("b2").SetListen(this.tweenList[6]).SetTrans("b3").SetListen(this.tweenList[7]).SetProp(1f).SetLoop(0f).SetTrans("t0").SetListen(this.tweenList[0]).SetTrans("t1").SetListen(this.tweenList[1]).SetTrans("t2").SetListen(this.tweenList[2]).SetTrans("t3").SetListen(this.tweenList[3]).SetTrans("b0").SetListen(this.tweenList[4]).SetTrans("b1").SetListen(this.tweenList[5]).SetTrans("b2").SetListen(this.tweenList[6]).SetTrans("b3").SetListen(this.tweenList[7]);
		}
		private void OnStatus(DESevent eventObject)
		{
			DESmachineStatus machineStatus = this.GetStatus().GetValue<DESmachineStatus>();
			// This array stays all zeros for any status not matched below, which sends every part
			// to Y 0.
			float[] factorList = new float[8];
			if (machineStatus == DESmachineStatus.idle)
			{
				// Only idle pauses the police and xmas tweens here; dragon, baby and child leave
				// them untouched.
				this.GetTween(DESmachineStatus.police).SetPause();
				this.GetTween(DESmachineStatus.xmas).SetPause();
				factorList = new float[]
				{
					1f,
					1f,
					1f,
					1f,
					1f,
					1f,
					1f,
					1f
				};
			}
			else if (machineStatus == DESmachineStatus.dragon)
			{
				factorList = new float[]
				{
					1f,
					0.5f,
					0.5f,
					1f,
					1f,
					1f,
					1f,
					1f
				};
			}
			else if (machineStatus == DESmachineStatus.baby)
			{
				factorList = new float[]
				{
					0f,
					0f,
					0f,
					0f,
					0f,
					1f,
					1f,
					0f
				};
			}
			else if (machineStatus == DESmachineStatus.child)
			{
				factorList = new float[]
				{
					1f,
					0f,
					0f,
					1f,
					1f,
					1f,
					1f,
					1f
				};
			}
			else if (machineStatus == DESmachineStatus.police)
			{
				factorList = new float[]
				{
					0.666f,
					0.933f,
					1.2f,
					1.466f,
					1.466f,
					1.2f,
					0.933f,
					0.666f
				};
			}
			else if (machineStatus == DESmachineStatus.xmas)
			{
				factorList = new float[]
				{
					0.8f,
					0.6f,
					0.6f,
					0.8f,
					0.8f,
					0.5f,
					0.5f,
					0.8f
				};
			}
			for (int i = 0; i < 8; i++)
			{
				// Top parts move down and bottom parts move up. For example, dragon t1 gives 0.5 ×
				// -0.15 = -0.075, and baby b1 gives 1 × 0.15 = 0.15.
				float value = (i >= 4) ? (factorList[i] * 0.15f) : (factorList[i] * -0.15f);
				this.tweenList[i].SetTarget().SetValue(value);
			}
			// Xmas plays its own two-stage tween and skips the default one; every other status,
			// including idle, runs the default tween to the new targets.
			if (machineStatus == DESmachineStatus.xmas)
			{
				this.GetTween(DESmachineStatus.xmas).SetStart();
				return;
			}
			this.GetTween().SetStart();
		}
		/// <summary>
		/// Hiding snaps every part to the resting offset of 1 × 0.15, matching the idle targets, so
		/// the mouth reappears closed.
		/// </summary>
		private void OnHide(DESevent eventObject)
		{
			this.GetTween().SetPause();
			base.GetTrans(new string[]
			{
				"t0"
			}).PositionY(-0.15f, false);
			base.GetTrans(new string[]
			{
				"t1"
			}).PositionY(-0.15f, false);
			base.GetTrans(new string[]
			{
				"t2"
			}).PositionY(-0.15f, false);
			base.GetTrans(new string[]
			{
				"t3"
			}).PositionY(-0.15f, false);
			base.GetTrans(new string[]
			{
				"b0"
			}).PositionY(0.15f, false);
			base.GetTrans(new string[]
			{
				"b1"
			}).PositionY(0.15f, false);
			base.GetTrans(new string[]
			{
				"b2"
			}).PositionY(0.15f, false);
			base.GetTrans(new string[]
			{
				"b3"
			}).PositionY(0.15f, false);
		}
		/// <summary>
		/// Because the status is read when the tween ends, switching away from police
		/// mid-transition keeps the wave from starting.
		/// </summary>
		private void OnExit(DESevent eventObject)
		{
			if (this.GetStatus().IsValue(DESmachineStatus.police))
			{
				this.GetTween(DESmachineStatus.police).SetStart();
			}
		}
	}
}
