/*
 * Makes the fly figure touchable. A touch while idle switches its status to play, and each status
 * change toggles the audio and the sprite's visibility. The sprite starts hidden.
 */
using UnityEngine;

using landaRia.Utilities.Events;

namespace landaRia.Project.Kitchen
{
		public class DESfly : DESfigure
		{
				protected override void Init()
				{ 
						OnTouchEvent			+= OnTouch;

						GetStatus()				.SetEnum<DESflyStatus>().OnStatusEvent	+= OnStatus;

						GetSprite()				.SetTrans(transform).SetHide();
				}

				// On Status
				private void OnStatus(DESevent eventObject)
				{ 
						switch(GetStatus().GetValue<DESflyStatus>())
						{
								case DESflyStatus.idle:
										GetAudio().SetStop();
										GetSprite().SetHide();
										break;
								case DESflyStatus.play:
										GetAudio().SetPlay();
										GetSprite().SetShow();
										break;
						}
				}
				// On Touch
				private void OnTouch(DESevent eventObject)
				{ 
						// Touches during play are ignored, so an animation in progress is never
						// restarted.
						if(GetStatus().IsValue(DESflyStatus.idle))
						{ 	
								GetStatus().SetValue(DESflyStatus.play);
						}
				}
		}
}
