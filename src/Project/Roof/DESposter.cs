/*
 * Runs a touch-started play cycle for the poster. A touch moves the status from idle to play,
 * which starts the audio and a looping bob tween on "poster_corpus". When the audio ends, the
 * status returns to idle, which pauses the tween. Touches during play are ignored because OnTouch
 * only acts from idle.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Audio;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	using UnityEngine;

	public class DESposter : DESfigure
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESposterStatus>().OnStatusEvent += OnStatus;
			GetAudio().OnEndEvent += OnEnd;

			// Bob tween with duration values 2 and 4, delay values 0 and 1, loop 0 and BounceInOut
			// easing, targeting a Y position of 0.1.
			GetTween().SetTrans("poster_corpus")
				.SetProp().SetDuration(2f, 4f).SetDelay(0f, 1f).SetLoop(0f)
				.SetEase(new DESeasingMethod(DESeasing.BounceInOut))
				.SetListen(new iDEStweenCalc[]{DEStweenListen.Target(DEStweenValue.posY, 0.1f)});
		}
		void OnStatus(DESevent eventObject)
		{
			DESposterStatus status = GetStatus().GetValue<DESposterStatus>();
			switch (status)
			{
				case DESposterStatus.idle:
					GetTween().SetPause(); break;
				case DESposterStatus.play:
					GetAudio().SetPlay();
					GetTween().SetStart(); break;
			}
		}
		void OnTouch(DESevent eventObject)
		{
			if (GetStatus().IsValue(DESposterStatus.idle))
			{
				GetStatus().SetValue(DESposterStatus.play);
			}
		}
		void OnEnd(DESevent eventObject)
		{
			GetStatus().SetValue(DESposterStatus.idle);
		}
	}
}
