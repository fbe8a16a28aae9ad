/*
 * Animates the puppet's eyes with one timed sprite sequence per status, each registered under its
 * status key. OnDelay shows the sprite carried by each step as it fires. Idle shows the closed
 * sprite directly without a sequence. Hiding pauses both sequences, and the wakeup sequence is
 * first given the closed sprite through SetTrigger.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	using UnityEngine;

	public class DESpuppetEyes : DESfigureAnim
	{
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESpuppetEyesSprites>();
			GetFigure().OnHideEvent += OnHide;
			
			// Wakeup: the eyes open after 0.1 and close 2.5 later.
			GetInvoke(DESpuppetStatus.wakeup).SetQueue(1)
				.SetDelay(0.1f, DESpuppetEyesSprites.open)
				.SetDelay(2.5f, DESpuppetEyesSprites.closed)
				.OnDelayEvent += OnDelay;
			// Sneeze: four open and close pairs whose delays add up to 2.1
			// (0.4+0.4+0.1+0.1+0.2+0.3+0.3+0.3), with each pair ending closed.
			GetInvoke(DESpuppetStatus.sneeze).SetQueue(1)
				.SetDelay(0.4f, DESpuppetEyesSprites.open)
				.SetDelay(0.4f, DESpuppetEyesSprites.closed)
				.SetDelay(0.1f, DESpuppetEyesSprites.open)
				.SetDelay(0.1f, DESpuppetEyesSprites.closed)
				.SetDelay(0.2f, DESpuppetEyesSprites.open)
				.SetDelay(0.3f, DESpuppetEyesSprites.closed)
				.SetDelay(0.3f, DESpuppetEyesSprites.open)
				.SetDelay(0.3f, DESpuppetEyesSprites.closed)
				.OnDelayEvent += OnDelay;
		}
		void OnStatus(DESevent eventObject)
		{
			DESpuppetStatus status = GetStatus().GetValue<DESpuppetStatus>();
			switch (status)
			{
				case DESpuppetStatus.idle:
					GetSprite().SetDisplay(DESpuppetEyesSprites.closed); break;
				default:
					// Every non-idle status starts the sequence registered under that same status
					// value.
					GetInvoke(status).SetStart(); break;
			}
		}
		void OnHide(DESevent eventObject)
		{
			GetInvoke(DESpuppetStatus.sneeze).SetPause();
			GetInvoke(DESpuppetStatus.wakeup).SetTrigger(DESpuppetEyesSprites.closed).SetPause();
		}

		/// <summary>
		/// Each step's value is shown as given.
		/// </summary>
		void OnDelay(DESevent<DESinvoke> eventObject)
		{
			GetSprite().SetDisplay(eventObject.target.GetValue());
		}

		enum DESpuppetEyesSprites
		{
			closed,
			open,
		}
	}
}
