/*
 * Runs a spider through three statuses whose tweens hand over to each other. In idle it wanders a
 * path, and a touch is accepted only while that move tween runs. A touch advances to play, which
 * lowers the content, swaps the masks, then raises it. After the up move it plays audio and enters
 * tarzan, swinging along a path while rotating. If a switch event arrived during play, it goes
 * straight back to idle instead. Each exit to idle restores the sprite, position and rotation.
 */
using UnityEngine;

using landaRia.Utilities;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Base;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;


namespace landaRia.Project.Roof
{
	public class DESspider : DESfigure 
	{
		/// <summary>
		/// This is set when the move tween enters and cleared on its exit or on the first accepted
		/// touch, so one wander takes one touch.
		/// </summary>
		bool	enableTouch;
		/// <summary>
		/// Records a switch event during play. It is read when the up move ends and cleared on each
		/// return to idle.
		/// </summary>
		bool	switchOff;



		public enum DESspiderSprites { spider_liana }
		/// <summary>
		/// Shared by all spiders and created by the first Init that runs.
		/// </summary>
		static DESeasingMethod easingQuintOut;

		/// <summary>
		/// Tween states: idle follows a path with random duration and delay; play runs down then up
		/// moves; tarzan swings along a path with QuintOut easing and rotates "rotate" to
		/// -110 degrees.
		/// </summary>
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESspiderStatus>().OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESspiderSprites>().SetHide();


			OnShowEvent += OnShow;
			OnHideEvent += OnHide;
			OnSwitchEvent += OnSwitch;


			// Each SetState starts the tween group for one status. The names passed to SetProp or
			// SetEnum after it are the ones OnEnter and OnExit test with IsProp.
			DEStween tween = GetTween()
				.SetTrans("content")
					.SetState(DESspiderStatus.idle)
					.SetRepeat()
					.SetProp(DEStweenNames.move)
					.SetDuration(3.0f, 10.0f)
					.SetDelay(2.0f, 5.0f)
					.SetListen(DEStweenListen.Path(GetTrans("# path idle").GetComponent<DESpath>(), false, 0.0f))
					.SetState(DESspiderStatus.play)
					.SetProp(0.75f)
					.SetEnum(DEStweenNames.down)
					.SetListen(DEStweenListen.Target(DEStweenValue.pos, new Vector3(-0.374f, -0.9f, 2.0f), repeatValue:true))
					.SetProp(0.7f)
					.SetEnum(DEStweenNames.up)
					.SetListen(DEStweenListen.Target(DEStweenValue.pos, new Vector3(-0.1f, -0.6f, 2.0f), repeatValue:true))
					.SetState(DESspiderStatus.tarzan)
					.SetProp(6.0f, 0.1f)
					.SetEnum(DEStweenNames.left);


			if(easingQuintOut == null)
				easingQuintOut = new DESeasingMethod(DESeasing.QuintOut);


			// This continues the tarzan group, so QuintOut easing, the play path and the rotation
			// on "rotate" all belong to the left tween.
			tween
				.SetEase(easingQuintOut)
				.SetListen(DEStweenListen.Path(GetTrans("# path play").GetComponent<DESpath>(), true, 0.0f))
				.SetTrans("rotate")
				.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, -110.0f, 0.0f));


			GetTween().OnExitEvent += OnExit;
			GetTween().OnEnterEvent += OnEnter;


			// Saves the content position so SetRestore can undo the down and up moves.
			DEScache.Move(DEScacheType.save, GetTrans("content"));
		}


		void OnStatus(DESevent eventObject)
		{
			// Every status change, including the idle and tarzan values set from OnExit, restarts
			// the tween group matching the new status.
			DESspiderStatus status = GetStatus().GetValue<DESspiderStatus>();

			if(status == DESspiderStatus.idle)
			{
				GetGame("# mask idle").SetActive(true);
				GetGame("# mask play").SetActive(false);

				switchOff = false;
			}

			GetTween().SetSelect(status).SetRestart();
		}


		void OnTouch(DESevent eventObject)
		{
			// A touch outside the idle wander is ignored, so a touch during play or tarzan cannot
			// advance the status.
			if(!enableTouch)
				return;

			// The flag is cleared before SetNext so a second touch in the same wander cannot skip
			// past play.
			enableTouch = false;
			GetStatus().SetNext();
		}


		void OnShow(DESevent eventObject)
		{
			GetTween().SetStart();
		}


		void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
			// Hiding mid-swing would otherwise leave the liana shown and the content moved or
			// rotated.
			SetRestore();
		}


		void OnSwitch(DESevent eventObject)
		{

			// Switches outside play are ignored, because only the up exit reads switchOff.
			if(GetStatus().IsValue(DESspiderStatus.play))
				switchOff = true;
		}


		void OnEnter(DESreferer<DEStween, DEStweenData> eventObject)
		{
			if(eventObject.referer.IsProp(DEStweenNames.move))
			{
				enableTouch = true;
			}
			else if(eventObject.referer.IsProp(DEStweenNames.left))
			{
				// The liana sprite appears as the swing begins, and SetRestore hides it again.
				GetSprite().SetShow(); 
			}
		}


		void OnExit(DESreferer<DEStween, DEStweenData> eventObject)
		{
			if(eventObject.referer.IsProp(DEStweenNames.move))
			{
				enableTouch = false; 
			}
			else if(eventObject.referer.IsProp(DEStweenNames.down))
			{
				// Once the spider has moved down, the play mask replaces the idle one. OnStatus
				// swaps them back on idle.
				GetGame("# mask idle").SetActive(false);
				GetGame("# mask play").SetActive(true);

			}
			else if (eventObject.referer.IsProp(DEStweenNames.up))
			{ 
				// Without a switch during play, the spider swings. With one, it skips tarzan and
				// resets to idle.
				if(!switchOff)
				{
					GetAudio().SetPlay(); 
					GetStatus().SetValue(DESspiderStatus.tarzan);
				}
				else
				{
					SetRestore();
					GetStatus().SetValue(DESspiderStatus.idle);
				}
			}
			else if (eventObject.referer.IsProp(DEStweenNames.left))
			{
				SetRestore();
				GetStatus().SetValue(DESspiderStatus.idle);
			}
		}


		/// <summary>
		/// Undoes play and tarzan: it hides the liana, moves content back to the position cached in
		/// Init and sets the z rotation of "rotate" to 0.
		/// </summary>
		void SetRestore()
		{
			GetSprite().SetHide();
			DEScache.Move(DEScacheType.restore, GetTrans("content"));
			DEStransform.RotationZ(GetTrans("rotate"), 0, false);
		}

	}

}
