/*
 * Moves the cow's snout and mouth in time with the MIDI plugin on the parent cow's audio. Each
 * value event sets the mouth's target rotation from the value and starts the play state. That
 * state also tilts the snout and shifts the mouth to random amounts. A null event starts the
 * restore state, which brings the mouth back to rotation 0 and X of -0.06. The mouth's position is
 * saved in Init and put back when the status returns to idle.
 */
using UnityEngine;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
	/*
	============================================================================
	DESfridgeCowMouth class
	============================================================================
	*/

	public class DESfridgeCowMouth : DESfigureAnim
	{
		/*
		====================
		Private variables
		====================
		*/
		private Transform				mouthTrans;
		/// <summary>
		/// Kept as a field because OnValue changes its target before every start. It is the same
		/// listener object that is registered in the play state.
		/// </summary>
		private DEStweenCalcFloat		mouthRotation;

		/*
		====================
		Init
		====================
		*/

		protected override void Init()
		{
			//	Set events.

			GetStatus().OnStatusEvent += OnStatus;

			// Requires a DESfridgeCow parent whose audio carries a DESpluginMidi, and subscribes
			// to it once in Init.
			DESpluginMidi pluginMidi = GetParent<DESfridgeCow>().GetAudio().GetPlugin<DESpluginMidi>();
			pluginMidi.OnValueEvent += OnValue;
			pluginMidi.OnNullEvent += OnNull;

			//	Sprites.

			mouthTrans = GetTrans("fridge_cowMouth");

			//	Tween.
			//	The snout rotates randomly every 0.3 seconds.
			//	Mouth resets its position and rotation over 0.1 seconds.

			mouthRotation = DEStweenListen.Target(DEStweenValue.rotZ, 0f, true);

			// The snout and the mouth share the play state. Only the mouth is moved by restore, so
			// the snout keeps its last random tilt.
			GetTween()
				.SetState(DEStweenNames.play)
				.SetTime()
					.SetTrans("fridge_cowSnout")
					.SetProp(0.3f)
						.SetListen(DEStweenListen.Random(DEStweenValue.rotZ, -7f, 7f))
				.SetTime()
					.SetTrans(mouthTrans)
					.SetProp(0.1f)
						.SetListen(mouthRotation)
						.SetListen(DEStweenListen.Random(DEStweenValue.posX, -0.15f, -0.25f))
				.SetState(DEStweenNames.restore)
					.SetTrans(mouthTrans)
					.SetProp(0.1f)
						.SetListen(DEStweenListen.Target(DEStweenValue.rotZ, 0f, true))
						.SetListen(DEStweenListen.Target(DEStweenValue.posX, -0.06f, true));

			//	Save before condition.

			DEScache.Move(DEScacheType.save, mouthTrans);
		}

		/*
		====================
		OnEvent
		====================
		*/

		private void OnStatus(DESevent eventObject)
		{
			switch (GetStatus().GetValue<DESfridgeStatus>())
			{
				case DESfridgeStatus.idle:
					DEScache.Move(DEScacheType.restore, mouthTrans);
					break;
			}
		}

		private void OnValue(DESevent<DESplugin> eventObject)
		{
			// DESmath.Scale puts this plugin value into the -8 to 8 range used as the mouth's
			// target angle.
			float val = eventObject.target.GetValue();

			//	Launch the tween.

			mouthRotation.SetTarget().SetValue(DESmath.Scale(-8f, 8f, val));
			// The tween holds two states, so play must be selected before it is started.
			GetTween().SetSelect(DEStweenNames.play).SetStart();
		}

		private void OnNull(DESevent<DESpluginMidi> eventObject)
		{
			GetTween().SetSelect(DEStweenNames.restore).SetStart();
		}
	}
}
