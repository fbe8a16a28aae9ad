/*
 * Spawns flake prefabs as children while the baby runs, and clears them on idle or hide. A
 * repeating invoke with a 0 to 0.051 random delay fires OnDelay, which adds one random prefab only
 * while childCount is under maxCount. Idle pauses spawning and starts each item's hide tween,
 * while hide destroys the items at once.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public class DESbabyFlake : DESfigureAnim
	{
		public GameObject[] prefab;
		public int maxCount;
	
		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnHideEvent += OnHide;
			
			GetInvoke().SetRandom(0, 0.051F).SetRepeat().OnDelayEvent += OnDelay;
		}
		
		private void OnStatus(DESevent eventObject)
		{
			DESbabyStatus getStatus = GetStatus().GetValue<DESbabyStatus>();
			if (getStatus == DESbabyStatus.idle)
			{
				GetInvoke().SetPause();
				
				DESbabyFlakeItem[] getComponentsInChildren = GetComponentsInChildren<DESbabyFlakeItem>();
				foreach (DESbabyFlakeItem iterator in getComponentsInChildren)
				{
					DEStween.Find(iterator.transform).SetSelect(DEStweenNames.hide).SetStart();
				}
			} 
			else if (getStatus == DESbabyStatus.run)
			{
				GetInvoke().SetStart();
			}
		}
		
		private void OnHide(DESevent eventObject)
		{
			DESbabyFlakeItem[] getComponentsInChildren = GetComponentsInChildren<DESbabyFlakeItem>();
			foreach (DESbabyFlakeItem iterator in getComponentsInChildren)
			{
				DestroyObject(iterator.gameObject);
			}
		}
		
		private void OnDelay(DESevent eventObject)
		{
			// childCount counts every child, not just flakes, so other children also use up the
			// cap. A maxCount of 0 spawns nothing.
			if (transform.childCount < maxCount)
			{
				int getRandom = Random.Range(0, prefab.Length);
				GameObject getObject = Instantiate(prefab[getRandom], Vector3.zero, 
					Quaternion.identity);
				getObject.transform.parent = transform;
			}
		}
	}
}
