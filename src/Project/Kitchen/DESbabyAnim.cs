/*
 * Changes the baby's sprites and mecanim state with status. Idle shows baby_idle and stops the
 * mecanim. Walk shows the idle and walk sprites and plays the walk state. Run shows only the
 * head-down sprite.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public class DESbabyAnim : DESfigureAnim
	{
		private enum DESbabySprites { baby_idle, baby_walk, baby_headDown };

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESbabySprites>();
		}

		private void OnStatus(DESevent eventObject)
		{
			DESbabyStatus getStatus = GetStatus().GetValue<DESbabyStatus>();
			if (getStatus == DESbabyStatus.idle)
			{
				GetSprite().SetDisplay(DESbabySprites.baby_idle);
				GetMecanim().SetNone();
			}
			else if (getStatus == DESbabyStatus.walk)
			{
				GetSprite().SetDisplay(DESbabySprites.baby_idle, DESbabySprites.baby_walk);
				GetMecanim().SetState(DESbabyStatus.walk).SetPlay();
			}
			else if (getStatus == DESbabyStatus.run)
			{
				// Run leaves the mecanim as it was, and DESbabyRun's tween moves the head-down
				// sprite.
				GetSprite().SetDisplay(DESbabySprites.baby_headDown);
			}
		}
	}
}
