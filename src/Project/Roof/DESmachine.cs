/*
 * Runs a music machine whose status picks a song. A touch while idle sets a random status. Each
 * non-idle status runs one of two repeating invoke timers, slow at 0.2 or fast at 0.1, which the
 * bulbs listen to. It then plays the matching audio track, and the end of that track returns the
 * machine to idle.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;

	public class DESmachine : DESfigure
	{
		bool firstStatus;

		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DESmachineStatus>().OnStatusEvent += OnStatus;
			GetInvoke(DESmanagerNames.slow).SetDelay(0.2f).SetRepeat();
			GetInvoke(DESmanagerNames.fast).SetDelay(0.1f).SetRepeat();
			GetAudio().OnEndEvent += OnEnd;
		}

		#region Status

		void OnStatus(DESevent eventObject)
		{
			switch (GetStatus().GetValue<DESmachineStatus>())
			{
				case DESmachineStatus.idle:
					GetAudio().SetStop();
					GetInvoke(DESmanagerNames.slow).SetPause();
					GetInvoke(DESmanagerNames.fast).SetPause();
					// Returning here instead of breaking makes idle skip the track selection
					// below.
					return;

				case DESmachineStatus.dragon:
					GetInvoke(DESmanagerNames.fast).SetStart();
					GetInvoke(DESmanagerNames.slow).SetPause();
					break;

				case DESmachineStatus.baby:
					GetInvoke(DESmanagerNames.fast).SetPause();
					GetInvoke(DESmanagerNames.slow).SetStart();
					break;

				case DESmachineStatus.child:
					GetInvoke(DESmanagerNames.fast).SetPause();
					GetInvoke(DESmanagerNames.slow).SetStart();
					break;

				case DESmachineStatus.police:
					GetInvoke(DESmanagerNames.fast).SetStart();
					GetInvoke(DESmanagerNames.slow).SetPause();
					break;

				case DESmachineStatus.xmas:
					GetInvoke(DESmanagerNames.fast).SetPause();
					GetInvoke(DESmanagerNames.slow).SetStart();
					break;
			}
			// The track index is the status's enum value minus one. If idle has value 0, the
			// status with value 1 plays track 0.
			int playIndex = GetStatus().GetValue<int>() - 1;
			GetAudio().SetTrack(playIndex).SetPlay();
		}

		#endregion Status
		#region User Events

		void OnTouch(DESevent eventObject)
		{
			if (GetStatus().IsValue(DESmachineStatus.idle))
			{
				// The firstStatus flag makes the xmas branch pass its longer argument list to
				// SetRandom only on its first touch. Later touches pass just idle.
				if (!DEShouse.xmas)
					GetStatus().SetRandom(DESmachineStatus.idle, DESmachineStatus.xmas);
				else if (!firstStatus)
				{
					firstStatus = true;
					GetStatus().SetRandom(DESmachineStatus.idle, DESmachineStatus.dragon, DESmachineStatus.baby, DESmachineStatus.child, DESmachineStatus.police);
				}
				else
					GetStatus().SetRandom(DESmachineStatus.idle);
			}
		}

		#endregion User Events
		#region Audio Events

		void OnEnd(DESevent eventObject)
		{
			GetStatus().SetValue(DESmachineStatus.idle);
		}

		#endregion Audio Events
	}
}
