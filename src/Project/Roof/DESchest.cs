/*
 * Animates a music chest through DESchestStatus. A touch advances the status except during show.
 * Show plays track 1 once, closes the lid and starts a queued invoke; 0.15 s later the lid opens,
 * and 0.3 s after that the status advances to play, which loops track 0. While no invoke is
 * running, the MIDI plugin's value and null events close and open the lid in time with the music.
 * Idle stops the audio and leaves the lid open.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	/// <seealso cref="landaRia.Project.Roof.DESfigure" />
	public class DESchest : DESfigure
	{
		private enum DESchestSprites
		{
			chest_lidOpen,
			chest_lidClosed
		}

		protected override void Init()
		{
			this.OnTouchEvent += this.OnTouch;
			this.GetStatus().SetEnum<DESchestStatus>().OnStatusEvent += this.OnStatus;
			this.GetSprite().SetEnum<DESchestSprites>();
			// The two delay steps are tagged open and loop so that OnDelay can tell which one
			// fired.
			this.GetInvoke().SetQueue(1).SetDelay(0.15f, DESmanagerNames.open).SetDelay(0.3f, DESmanagerNames.loop).OnDelayEvent += this.OnDelay;
			DESaudio audio = this.GetAudio();
			audio.GetPlugin().OnValueEvent += this.OnValue;
			audio.GetPlugin<DESpluginMidi>().OnNullEvent += this.OnNull;
		}
		/// <param name="eventObject">The event object.</param>
		private void OnStatus(DESevent eventObject)
		{
			DESchestStatus chestStatus = this.GetStatus().GetValue<DESchestStatus>();
			if (chestStatus == DESchestStatus.idle)
			{
				this.GetAudio().SetStop();
				this.GetSprite().SetDisplay(DESchestSprites.chest_lidOpen);
				return;
			}
			if (chestStatus == DESchestStatus.show)
			{
				this.GetAudio().SetSync(false);
				// The show sound must not loop; play switches looping back on for track 0.
				this.GetAudio().GetSource().loop = false;
				this.GetAudio().SetTrack(1).SetPlay();
				this.GetSprite().SetDisplay(DESchestSprites.chest_lidClosed);
				this.GetInvoke().SetStart();
				return;
			}
			if (chestStatus != DESchestStatus.play)
			{
				return;
			}
			this.GetAudio().SetSync(true);
			this.GetAudio().GetSource().loop = true;
			this.GetAudio().SetTrack(0).SetPlay();
		}

		/// <param name="eventObject">The event object.</param>
		private void OnTouch(DESevent eventObject)
		{
			// Ignoring touches during show keeps the opening sequence from being skipped before
			// its invoke advances the status itself.
			if (this.GetStatus().IsValue(DESchestStatus.show) == false)
			{
				this.GetStatus().SetNext();
			}
		}

		/// <param name="eventObject">The event object.</param>
		private void OnDelay(DESevent<DESinvoke> eventObject)
		{
			DESmanagerNames delayValue = eventObject.target.GetValue<DESmanagerNames>();
			if (delayValue == DESmanagerNames.open)
			{
				this.GetSprite().SetDisplay(DESchestSprites.chest_lidOpen);
				return;
			}
			if (delayValue != DESmanagerNames.loop)
			{
				return;
			}
			this.GetStatus().SetNext();
		}
		/// <param name="eventObject">The event object.</param>
		private void OnValue(DESevent<DESplugin> eventObject)
		{
			// Lid moves driven by the music are held back while the opening invoke runs, so they
			// do not override its timed lid changes.
			if (this.GetInvoke().IsRunning() == true)
			{
				return;
			}
			this.GetSprite().SetDisplay(DESchestSprites.chest_lidClosed);
		}
		/// <param name="eventObject">The event object.</param>
		private void OnNull(DESevent<DESpluginMidi> eventObject)
		{
			if (this.GetInvoke().IsRunning() == true)
			{
				return;
			}
			this.GetSprite().SetDisplay(DESchestSprites.chest_lidOpen);
		}
	}
}
