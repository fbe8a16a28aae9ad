/*
 * Adds foam children on a repeating 0.5 delay from flow onwards, up to maxCount. When the sink
 * goes idle or drains, each child gets its hide tween. Bubbles has no branch, so spawning keeps
 * running after the tap's up tween finishes. Hiding the figure destroys all the foam at once.
 */
using UnityEngine;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
	public class DESsinkFoam:DESfigureAnim
	{
		public GameObject[] prefab;
		public int maxCount;

		protected override void Init()
		{
			GetStatus().OnStatusEvent+=OnStatus;
			GetFigure().OnHideEvent+=OnHide;

			GetInvoke()
					.SetDelay(0.5f)
					.SetRepeat(-1)
					.OnDelayEvent+=OnDelay;
		}

		private void OnStatus(Utilities.Events.DESevent eventObject)
		{
			DESsinkStatus status=GetStatus().GetValue<DESsinkStatus>();

			if(status==DESsinkStatus.idle || status==DESsinkStatus.drain)
			{
				//STOP
				GetInvoke().SetPause();

				// Items are not destroyed here. Each is given its hide tween and left to
				// DESsinkFoamItem's exit handler, while OnHide destroys them at once.
				DESsinkFoamItem[] items=GetComponentsInChildren<DESsinkFoamItem>();

				foreach(DESsinkFoamItem item in items)
					DEStween.Find(item.transform).SetSelect(DEStweenNames.hide).SetStart();
			}
			else if(status==DESsinkStatus.flow)
			{
				GetInvoke().SetStart();
			}
		}

		private void OnHide(Utilities.Events.DESevent eventObject)
		{
			DESsinkFoamItem[] items=GetComponentsInChildren<DESsinkFoamItem>();

			//DESTROY FOAM
			foreach(DESsinkFoamItem item in items)
				DestroyObject(item.gameObject);
		}

		private void OnDelay(Utilities.Events.DESevent eventObject)
		{
			// The cap counts every child of this transform, so with maxCount at 0 no foam ever
			// spawns.
			if(transform.childCount<maxCount)
			{
				int random=Random.Range(0,prefab.Length);
				GameObject foam=Instantiate(prefab[random],Vector3.zero,Quaternion.identity);

				foam.transform.parent=transform;
			}
		}
	}
}
