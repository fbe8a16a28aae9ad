/*
 * Drives a sky scene through two extra statuses, position and animation, which window and fly
 * figures listen to. In idle, a repeating timer fires every 3 to 12 seconds and sets the idle
 * animation with a random position. A touch advances to play, which starts the audio and pauses
 * the timer. In play, each bar beat from the master steps through barShow, using clean for the
 * first four bars and knock for the last four. Showing or hiding the figure starts or pauses the
 * timer.
 */
using UnityEngine;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

using landaRia.Utilities;

namespace landaRia.Project.Roof
{
	public class DESsky : DESfigure 
	{
		/// <summary>
		/// The count starts at -1, and each play event resets it there, so the first bar afterwards
		/// lands on index 0.
		/// </summary>
		int 				barCount = -1;

		DESskyPosition[]	barShow = new DESskyPosition[] {
			DESskyPosition.left,
			DESskyPosition.middle,
			DESskyPosition.right,
			DESskyPosition.fly,
			DESskyPosition.left,
			DESskyPosition.middle,
			DESskyPosition.right,
			DESskyPosition.fly
		};

		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESskyStatus>().OnStatusEvent += OnStatus;
			OnShowEvent += OnShow;
			OnHideEvent += OnHide;

			GetStatus(DESskyManager.position).SetEnum<DESskyPosition>();
			GetStatus(DESskyManager.animation).SetEnum<DESskyAnimation>();

			GetInvoke()
			.SetRandom(3.0f, 12.0f)
			.SetRepeat()
			.OnDelayEvent += OnDelay;

			DESmaster master = GetRoom().GetMaster();
			master.OnPlayEvent += OnPlay;
			master.OnBeatEvent += OnBeat;

		}


		void OnStatus(DESevent eventObject)
		{
			DESskyStatus status = GetStatus().GetValue<DESskyStatus>();

			if(status == DESskyStatus.idle)
			{
				GetAudio().SetStop();
				GetInvoke().SetStart();
			}
			else if(status == DESskyStatus.play)
			{
				GetAudio().SetPlay();
				GetInvoke().SetPause();
			}
		}


		void OnTouch(DESevent eventObject)
		{
			GetStatus().SetNext();
		}

		void OnShow(DESevent eventObject)
		{
			GetInvoke().SetStart();
		}

		void OnHide(DESevent eventObject)
		{
			GetInvoke().SetPause();
		}


		void OnDelay(DESevent eventObject)
		{
			GetStatus(DESskyManager.animation).SetValue(DESskyAnimation.idle);
			GetStatus(DESskyManager.position).SetRandom(DESskyPosition.fly);
		}
		

		void OnPlay(DESevent eventObject)
		{
			barCount = -1;
		}

		
		void OnBeat(DESreferer<DESmaster, string> eventObject)
		{
			if(eventObject.referer != "bar")
				return;

			// The count moves on with every bar, even outside play, so the pattern stays aligned
			// with the master's bars.
			barCount++;

			// The count wraps after the eighth entry, so 8 becomes 0 and indexing into barShow
			// stays in range.
			if(barCount == barShow.Length)
				barCount = 0;

			if(GetStatus().IsValue(DESskyStatus.play))
			{
				if(barCount >= 0 && barCount <= 3)
				{

					GetStatus(DESskyManager.animation).SetValue(DESskyAnimation.clean);
				}
				else if(barCount >= 4 && barCount <= 7)
				{
					GetStatus(DESskyManager.animation).SetValue(DESskyAnimation.knock);
				}

				// Animation is set before position because windows read the animation at the
				// moment the position changes.
				GetStatus(DESskyManager.position).SetValue(barShow[barCount]);
			}
		}


	}

}
