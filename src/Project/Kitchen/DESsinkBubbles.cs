/*
 * Spawns bubble prefabs as children while the sink is in bubbles and pops them one at a time once
 * it goes idle or drains. A random 0.01 to 1 repeating invoke does the spawning, capped by the
 * child count. A second invoke, keyed by DESsinkStatus.idle, does the removal and pauses itself
 * when no bubbles remain. Hiding the figure removes all of them at once.
 */
using UnityEngine;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public class DESsinkBubbles:DESfigureAnim
	{
		public GameObject[] prefab;
		private int maxCount=30;

		protected override void Init()
		{
			GetStatus().OnStatusEvent+=OnStatus;
			GetFigure().OnHideEvent+=OnHide;

			//INVOKE
			GetInvoke()
					.SetRandom(0.01f,1)
					.SetRepeat(-1)
					.OnDelayEvent+=OnDelay;

			//RESET INVOKE
			GetInvoke(DESsinkStatus.idle)
					.SetRandom(0,0.3f)
					.SetRepeat(-1)
					.OnDelayEvent+=OnReset;
		}

		private void OnStatus(Utilities.Events.DESevent eventObject)
		{
			DESsinkStatus status=GetStatus().GetValue<DESsinkStatus>();


			if(status==DESsinkStatus.idle || status==DESsinkStatus.drain)
			{
				//STOP
				GetInvoke().SetPause();

				//START RESET
				GetInvoke(DESsinkStatus.idle).SetStart();
			}
			else if(status==DESsinkStatus.bubbles)
			{
				//START TIMER
				GetInvoke().SetStart();
			}

		}

		private void OnHide(Utilities.Events.DESevent eventObject)
		{
			//STOP
			GetInvoke(DESsinkStatus.idle).SetPause();

			DESsinkBubblesItem[] items=GetComponentsInChildren<DESsinkBubblesItem>();

			//DESTROY FOAM
			foreach(DESsinkBubblesItem item in items)
				DestroyObject(item.gameObject);
		}

		private void OnDelay(Utilities.Events.DESevent eventObject)
		{
			// childCount counts every child, bubble or not, and caps the total at 30. The prefab
			// is placed at world zero, and each item's Start then sets its local position.
			if(transform.childCount<maxCount)
			{
				int random=Random.Range(0,prefab.Length);
				GameObject bubble=Instantiate(prefab[random],Vector3.zero,Quaternion.identity);

				bubble.transform.parent=transform;
			}
		}

		private void OnReset(Utilities.Events.DESevent eventObject)
		{
			DESsinkBubblesItem[] items=GetComponentsInChildren<DESsinkBubblesItem>();

			// Removes one bubble per tick: with 12 bubbles the reset runs 12 ticks, and the 13th
			// finds none and stops itself.
			if(items.Length>0)
				DestroyObject(items[0].gameObject);
			else
				GetInvoke(DESsinkStatus.idle).SetPause();
		}
	}
}
