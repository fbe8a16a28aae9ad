/*
 * Animates the puppet mouth the same way as the eyes: one timed sprite sequence per status, a
 * closed sprite for idle, and sequences paused on hide.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	using UnityEngine;

	public class DESpuppetMouth : DESfigureAnim
	{
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESpuppetMouthSprites>();
			GetFigure().OnHideEvent += OnHide;
			
			// Wakeup: the mouth opens after 0.1 and closes 2.5 later, matching the eyes.
			GetInvoke(DESpuppetStatus.wakeup).SetQueue(1)
				.SetDelay(0.1f, DESpuppetMouthSprites.puppet_mouthOpen)
				.SetDelay(2.5f, DESpuppetMouthSprites.puppet_mouthClosed)
				.OnDelayEvent += OnDelay;
			// Sneeze: the sneeze sprite shows after 0.1 and closes 0.4 later, so the mouth is
			// closed at 0.5 while the eyes keep blinking until 2.1.
			GetInvoke(DESpuppetStatus.sneeze).SetQueue(1)
				.SetDelay(0.1f, DESpuppetMouthSprites.puppet_mouthSneeze)
				.SetDelay(0.4f, DESpuppetMouthSprites.puppet_mouthClosed)
				.OnDelayEvent += OnDelay;
		}
		void OnStatus(DESevent eventObject)
		{
			DESpuppetStatus status = GetStatus().GetValue<DESpuppetStatus>();
			switch (status)
			{
				case DESpuppetStatus.idle:
					GetSprite().SetDisplay(DESpuppetMouthSprites.puppet_mouthClosed); break;
				default:
					// Wakeup and sneeze start the sequence registered under their own status
					// value.
					GetInvoke(status).SetStart(); break;
			}
		}
		void OnHide(DESevent eventObject)
		{
			GetInvoke(DESpuppetStatus.sneeze).SetPause();
			// Before pausing, the wakeup sequence is given the closed sprite through SetTrigger.
			GetInvoke(DESpuppetStatus.wakeup).SetTrigger(DESpuppetMouthSprites.puppet_mouthClosed).SetPause();
		}
		
		void OnDelay(DESevent<DESinvoke> eventObject)
		{
			GetSprite().SetDisplay(eventObject.target.GetValue());
		}

		enum DESpuppetMouthSprites
		{
			puppet_mouthClosed,
			puppet_mouthOpen,
			puppet_mouthSneeze,
		}
	}
}
