/*
 * Animates the machine's eyes to match its status. Init builds one tween state per
 * DESmachineStatus. Each status change swaps the eye sprite and starts that status's state. Hiding
 * the figure pauses the tween and restores the eyes' scale and saved position.
 */
namespace landaRia.Project.Roof
{
	using UnityEngine;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Tween;

	public class DESmachineEyes : DESfigureAnim
	{
		#region Private Enum
		private enum DESmachineEyesSprites
		{
			machine_eyesPupil,
			machine_eyesDisc,
			machine_eyesCenter
		}
		#endregion

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESmachineEyesSprites>();
			GetFigure().OnHideEvent += OnHide;
			// Each SetState opens a group that the calls after it configure, up to the next
			// SetState. The idle group targets a scale of Vector3.one, the starting local position
			// and zero rotation.
			GetTween()
			.SetState(DESmachineStatus.idle)
			.SetProp(0.5f)
			.SetListen(DEStweenListen.Target(DEStweenValue.scale, Vector3.one, true))
			.SetListen(DEStweenListen.Target(DEStweenValue.pos, transform.localPosition, true))
			.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 0, true))
			.SetState(DESmachineStatus.dragon)
			.SetRepeat()
			.SetProp(0.75f)
			.SetLoop(0.0f)
			.SetListen(DEStweenListen.Change(DEStweenValue.rotZ, name.Contains("left") ? 360 : -360, true))
			.SetListen(DEStweenListen.Target(DEStweenValue.scale, new Vector3(0.75f, 0.75f, 1.0f), Vector3.one))
			.SetState(DESmachineStatus.baby)
			.SetRepeat()
			.SetBlend()
			.SetProp(0.5f)
			.SetListen(DEStweenListen.Target(DEStweenValue.scale, new Vector3(0.5f, 0.5f, 1.0f), Vector3.one))
			.SetTime()
			.SetProp(0.05f)
			.SetListen(DEStweenListen.Shake(0.05f, transform.localPosition))
			.SetState(DESmachineStatus.child)
			.SetRepeat()
			.SetProp(1.5f)
			.SetLoop(0.0f)
			.SetListen(DEStweenListen.Target(DEStweenValue.scale, new Vector3(0.5f, 0.5f, 1.0f), Vector3.one))
			.SetState(DESmachineStatus.police)
			.SetRepeat()
			.SetProp(1)
			.SetListen(DEStweenListen.Change(DEStweenValue.rotZ, -360, true))
			.SetState(DESmachineStatus.xmas)
			.SetProp(0.5f)
			.SetRepeat(2)
			.SetLoop(0.0f)
			.SetListen(DEStweenListen.Target(DEStweenValue.scale, new Vector3(1.0f, 0.8f, 1.0f), Vector3.one))
			.SetProp(1.0f)
			.SetLoop(0.0f)
			.SetListen(DEStweenListen.Target(DEStweenValue.scale, new Vector3(1.1f, 1.1f, 1.0f), Vector3.one));
			// Saves the rest position after the tween setup so OnHide can restore it. The idle and
			// shake listeners captured transform.localPosition at this same point.
			DEScache.Position(DEScacheType.save, transform);
		}

		#region Status

		void OnStatus(DESevent eventObject)
		{
			// Dragon shows the disc sprite and police shows the center sprite. All other statuses
			// show the pupil.
			switch (GetStatus().GetValue<DESmachineStatus>())
			{
				case DESmachineStatus.idle:
					GetSprite().SetDisplay(DESmachineEyesSprites.machine_eyesPupil);
					GetTween().SetSelect(DESmachineStatus.idle).SetStart();
					break;

				case DESmachineStatus.dragon:
					GetSprite().SetDisplay(DESmachineEyesSprites.machine_eyesDisc);
					GetTween().SetSelect(DESmachineStatus.dragon).SetStart();
					break;

				case DESmachineStatus.baby:
					GetSprite().SetDisplay(DESmachineEyesSprites.machine_eyesPupil);
					GetTween().SetSelect(DESmachineStatus.baby).SetStart();
					break;

				case DESmachineStatus.child:
					GetSprite().SetDisplay(DESmachineEyesSprites.machine_eyesPupil);
					GetTween().SetSelect(DESmachineStatus.child).SetStart();
					break;

				case DESmachineStatus.police:
					GetSprite().SetDisplay(DESmachineEyesSprites.machine_eyesCenter);
					GetTween().SetSelect(DESmachineStatus.police).SetStart();
					break;

				case DESmachineStatus.xmas:
					GetSprite().SetDisplay(DESmachineEyesSprites.machine_eyesPupil);
					GetTween().SetSelect(DESmachineStatus.xmas).SetStart();
					break;
			}
		}

		void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
			// The scale is reset directly because the paused tween may have left it partway, for
			// example near 0.5 from baby or child.
			transform.localScale = Vector3.one;
			DEScache.Position(DEScacheType.restore, transform);
		}

		#endregion Status
	}
}
