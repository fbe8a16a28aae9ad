/*
 * Drives a pot figure from its status, its hide event and an audio plugin's value events. Status
 * changes pick a tween state on the "top" transform and switch the lid and corpus physics. Audio
 * values knock the lid down with impulses, both directly and through two invokes. When the open
 * tween exits, the status becomes restore, which pins the lid again. On hide everything pauses and
 * the transforms go back to the positions saved at the end of Init.
 */
using UnityEngine;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Core;

namespace landaRia.Project.Kitchen
{
	public class DESpotAnim:DESfigureAnim
	{
		private Transform potLid;
		/// <summary>
		/// The lid body is switched between Static and Dynamic: Static holds it in place, and
		/// Dynamic lets gravity and the impulses move it.
		/// </summary>
		private Rigidbody2D potLidRigid;

		/// <summary>
		/// Only its gravityScale changes: 2 for play and 10 for open, so the corpus falls faster
		/// when the pot opens.
		/// </summary>
		private Rigidbody2D potCorpusRigid;

		protected override void Init()
		{
			GetStatus().OnStatusEvent+=OnStatus;
			GetFigure().OnHideEvent+=OnHide;
			GetFigure().GetAudio().GetPlugin().OnValueEvent+=OnValue;

			potLid=GetTrans("pot_lid");
			potLidRigid=potLid.GetComponent<Rigidbody2D>();

			potCorpusRigid=GetTrans("pot_corpus").GetComponent<Rigidbody2D>();

			//STORE POSITION
			DEScache.Move(DEScacheType.save,potLid);

			// Sets up three tween states on "top". Idle moves toward (0.01, 0.77, 0). Play repeats
			// with -1 between two targets that differ only in z (5 and -5). Open runs two steps,
			// toward (-0.02, 2, 10) and then (0.02, 0.9, 0). OnExit acts only on the open state.
			GetTween()

					//JUMP
					.SetTrans("top")
					.SetState(DESpotStatus.idle)
					.SetProp(0.5f)
					.SetListen(
						DEStweenListen.Target(DEStweenValue.move,new Vector3(0.01f,0.77f,0),true)
					)

					//PLAY
					.SetState(DESpotStatus.play)
					.SetRepeat(-1)
					.SetProp(5)
					.SetLoop(0.25f)
					.SetListen(
						DEStweenListen.Target(DEStweenValue.move,new Vector3(0.02f,0.89f,5),new Vector3(0.02f,0.89f,-5))
					)

					//OPEN
					.SetState(DESpotStatus.open)
					.SetProp(0.3f)
					.SetListen(
						DEStweenListen.Target(DEStweenValue.move,new Vector3(-0.02f,2f,10),true)
					)
					.SetProp(0.5f,0.6f)
					.SetListen(
						DEStweenListen.Target(DEStweenValue.move,new Vector3(0.02f,0.9f,0),true)
					)
					
										
					//CALLBACK
					.OnExitEvent+=OnExit;



			// Both invokes share OnDelay, so each tick is one more downward lid impulse; both use
			// a 0.1 delay, with slow set to repeat 2 and fast to repeat 4.
			GetInvoke(DESmanagerNames.slow)
					.SetDelay(0.1f)
					.SetRepeat(2)
					.OnDelayEvent+=OnDelay;

			GetInvoke(DESmanagerNames.fast)
					.SetDelay(0.1f)
					.SetRepeat(4)
					.OnDelayEvent+=OnDelay;


			//STORE POSITION
			DEScache.Move(DEScacheType.save,GetTrans("pot_corpus"));
			// OnHide writes these positions back, so saving them here, before any status change
			// has moved anything, lets a hidden pot reappear in its starting pose.
			DEScache.Move(DEScacheType.save,potLid);
			DEScache.Move(DEScacheType.save,GetTrans("top"));
		}

		private void OnStatus(Utilities.Events.DESevent eventObject)
		{
			DESpotStatus status=GetStatus().GetValue<DESpotStatus>();

			// Play and open both free the lid and drop the corpus, differing only in tween state
			// and gravity; restore makes the lid Static again without moving it back.
			if(status==DESpotStatus.idle)
			{
				//STOP JUMP
				GetTween().SetSelect(status).SetStart();
			}
			else if(status==DESpotStatus.play)
			{
				//DOWN
				potLidRigid.bodyType=RigidbodyType2D.Dynamic;

				//PLAY JUMP
				GetTween().SetSelect(status).SetStart();


				//POT CORPUS FALL
				potCorpusRigid.gravityScale=2;
			}
			else if(status==DESpotStatus.open)
			{
				//DOWN
				potLidRigid.bodyType=RigidbodyType2D.Dynamic;

				//OPEN POT
				GetTween().SetSelect(DESpotStatus.open).SetStart();


				//POT CORPUS FALL
				potCorpusRigid.gravityScale=10;
			}
			else if(status==DESpotStatus.restore)
			{
				//UP
				potLidRigid.bodyType=RigidbodyType2D.Static;
			}
		}

		private void OnHide(Utilities.Events.DESevent eventObject)
		{
			//STOP TWEENS
			GetTween().SetPause();

			//STOP INVOKES
			GetInvoke(DESmanagerNames.slow).SetPause();
			GetInvoke(DESmanagerNames.fast).SetPause();

			//UP
			potLidRigid.bodyType=RigidbodyType2D.Static;

			//RESTORE POSITION
			DEScache.Move(DEScacheType.restore,GetTrans("pot_corpus"));
			// The lid stays Static while its saved position is written back, so the physics step
			// cannot move it in the middle of the restore. It is made Dynamic again afterwards.
			DEScache.Move(DEScacheType.restore,potLid);
			DEScache.Move(DEScacheType.restore,GetTrans("top"));

			//DOWN
			potLidRigid.bodyType=RigidbodyType2D.Dynamic;
		}

		private void OnValue(Utilities.Events.DESevent<Utilities.Audio.DESplugin> eventObject)
		{
			float value=eventObject.target.GetValue();

			//JUMP
			potLidRigid.AddForce(Vector3.down*2, ForceMode2D.Impulse);

			// Every plugin value gives one impulse. A value of exactly 0.5 also starts the slow
			// invoke and exactly 1 starts the fast one, and each adds its own repeated impulses;
			// any other value gets only the first.
			if(value==0.5f)
				GetInvoke(DESmanagerNames.slow).SetStart();
			else if(value==1)
				GetInvoke(DESmanagerNames.fast).SetStart();
		}

		private void OnDelay(Utilities.Events.DESevent eventObject)
		{
			//JUMP
			potLidRigid.AddForce(Vector3.down*2, ForceMode2D.Impulse);
		}

		private void OnExit(Utilities.Events.DESreferer<DEStween,DEStweenData> eventObject)
		{
			// Only the end of the open tween moves the status on; setting restore comes back
			// through OnStatus and makes the lid Static.
			if(eventObject.referer.IsState(DESpotStatus.open))
				GetStatus().SetValue(DESpotStatus.restore);
		}
	}
}
