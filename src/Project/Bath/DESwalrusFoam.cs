/*
 * Spawns foam during step02. A repeating invoke at random 0.1 to 0.2 intervals adds a random
 * prefab as a child at the local origin until maxCount children exist. Idle pauses the invoke and
 * destroys the DESwalrusFoamItem children.
 */
using System;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DESwalrusFoam : DESfigureAnim
	{
		// Public Properties

		public GameObject[] prefab;
		public int maxCount;


		// Protected Methods

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;

			GetInvoke().SetRandom(0.1f, 0.2f)
					   .SetRepeat()
					   .OnDelayEvent += OnDelay;
		}


		// Private Methods

		private void OnStatus(DESevent eventObject)
		{
			DESwalrusStatus walrusStatus = GetStatus().GetValue<DESwalrusStatus>();

			if (walrusStatus == DESwalrusStatus.idle)
			{
				GetInvoke().SetPause();
				DEStransform.Destroy<DESwalrusFoamItem>(transform);
			}
			else if (walrusStatus == DESwalrusStatus.step02)
			{
				GetInvoke().SetStart();
			}
		}


		private void OnDelay(DESevent eventObject)
		{
			// childCount counts all children of this transform, not only foam items.
			if (transform.childCount < maxCount)
			{
				int index = UnityEngine.Random.Range(0, prefab.Length);

				GameObject foamItem = Instantiate(prefab[index], new Vector3(0, 0, 0), Quaternion.identity);
				// The item is parented before localPosition is set, so zero means this object's
				// origin.
				foamItem.transform.parent = transform;
				foamItem.transform.localPosition = Vector3.zero;
			}
		}
	}
}
