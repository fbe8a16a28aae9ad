/*
 * Runs the puppet's touch reaction. A touch in idle picks a random status through SetRandom,
 * passing idle. Wakeup plays the default audio track, sneeze plays track 1, and the end of the
 * audio sets the status back to idle.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Audio;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using UnityEngine;

	public class DESpuppet : DESfigure
	{
		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESpuppetStatus>().OnStatusEvent += OnStatus;
			GetAudio().OnEndEvent += OnEnd;

			// Collisions between this puppet and the room's ghost figure are ignored.
			DEScollider.Ignore(transform, GetRoom().GetFigure<DESghost>().transform);
		}
		void OnStatus(DESevent eventObject)
		{
			DESpuppetStatus status = GetStatus().GetValue<DESpuppetStatus>();
			switch (status)
			{
				case DESpuppetStatus.wakeup:
					GetAudio().SetTrack().SetPlay(); break;
				case DESpuppetStatus.sneeze:
					GetAudio().SetTrack(1).SetPlay(); break;
			}
		}
		void OnTouch(DESevent eventObject)
		{
			if (GetStatus().IsValue(DESpuppetStatus.idle))
			{
				// Idle is passed to SetRandom while the status is idle.
				GetStatus().SetRandom(DESpuppetStatus.idle);
			}
		}
		void OnEnd(DESevent eventObject)
		{
			GetStatus().SetValue(DESpuppetStatus.idle);
		}
	}
}
