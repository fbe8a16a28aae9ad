/*
 * A start-up controller for a set of scenes paged through DESsnap. It starts and hides
 * neighbouring scenes as the snap moves and loads scenes on demand when they are shown. On move,
 * the current scene and its direct neighbours are collected in hideList, and the neighbours also
 * get a scene move event. On hide, each collected scene except the one at the change index gets a
 * hide event, and the list is cleared. On unlicensed Google Play builds, only the first scene that
 * had to be loaded may load, and other unloaded scenes show a badge instead.
 */
using UnityEngine;
using System.Collections.Generic;
using landaRia.Utilities.Events;
using landaRia.System.Base;
using landaRia.System.Client;
using landaRia.System.Frame;
using landaRia.Project.Preload;

namespace landaRia.Project
{
	public class DEShouse : DESstart
	{
		// ---------------------------------------------------------------
		// VARIABLES
		// ---------------------------------------------------------------
		
		public static DEShouseLevel level;
		/// <summary>
		/// -1 means no scene has been chosen yet. It is set to the first snap index that needed
		/// loading while unlicensed.
		/// </summary>
		private int sceneAllowed = -1;
		private List<DESscene> hideList;
		
		public static bool xmas
		{
			get
			{
				return false;
			}
		}
		
		public static new DEShouse Instance
		{
			get
			{
				return DESstart.Instance as DEShouse;
			}
		}
		
		// ---------------------------------------------------------------
		// INITIALIZATION
		// ---------------------------------------------------------------
		
		protected override void Init()
		{
			OnReadyEvent += OnReady;
			DESsnap.Instance.OnMoveEvent += OnMove;
			DESsnap.Instance.OnHideEvent += OnHide;
		}
		
		// ---------------------------------------------------------------
		// RESPONSE
		// ---------------------------------------------------------------
		
		private void OnReady(DESevent<DESstart> eventObject)
		{
			// OnShow is subscribed only here, after the snap is initialised to index 0.
			DESsnap.Instance.SetHeight(new Vector3(-35.57f, 4.18f));
			DESsnap.Instance.SetInit(0);
			DESsnap.Instance.OnShowEvent += OnShow;
		}

		private void OnMove(DESevent eventObject)
		{
			int snapIndex = DESsnap.Instance.GetIndex();
			if (hideList == null)
			{
				hideList = new List<DESscene>();
			}
			for (int i = 0; i < sceneList.Length; i++)
			{
				DESscene sceneItem = sceneList[i].frame;
				if (sceneItem != null)
				{
					// Example: with snapIndex 2, entries 1 and 3 get OnMove, and entries 1, 2 and
					// 3 are recorded. IndexOf keeps duplicates out.
					if (i == snapIndex)
					{
						if (hideList.IndexOf(sceneItem) == -1)
						{
							hideList.Add(sceneItem);
						}
					}
					else if (i - 1 == snapIndex || i + 1 == snapIndex)
					{
						sceneItem.SetEvent(DESsceneEvents.OnMove);
						if (hideList.IndexOf(sceneItem) == -1)
						{
							hideList.Add(sceneItem);
						}
					}
				}
			}
		}

		private void OnHide(DESevent eventObject)
		{
			int hideIndex = DESsnap.Instance.GetChange();
			if (hideList != null)
			{
				for (int i = 0; i < sceneList.Length; i++)
				{
					// The scene at the change index is spared, and scenes not collected during the
					// last move get no hide event.
					if (i != hideIndex)
					{
						DESscene sceneItem = sceneList[i].frame;
						if (hideList.IndexOf(sceneItem) != -1)
						{
							sceneItem.SetEvent(DESsceneEvents.OnHide);
						}
					}
				}
			}
			if (DESlicense.Instance.IsGooglePlay() && !DESlicense.Instance.IsLicensed())
			{
				// Showing scene 0 or the allowed scene clears the badge with -1.
				if (hideIndex == 0 || sceneAllowed == hideIndex)
				{
					DESwait.Instance.SetBadge(-1);
				}
			}
			// Cleared so the next move builds a fresh list.
			hideList = null;
		}
		
		private void OnShow(DESevent eventObject)
		{
			int snapIndex = DESsnap.Instance.GetIndex();
			DESscene sceneObject = sceneList[snapIndex].frame;
			if (sceneObject != null)
			{
				DESroom roomObject = sceneObject.GetApps<DESroom>();
				// An existing scene whose room is hidden is reloaded in place, with touch disabled
				// until DESroom's Show re-enables it.
				if (roomObject != null && roomObject.IsHidden())
				{
					DESsnap.Instance.SetTouch(false);
					DESwait.Instance.SetPlay(snapIndex, true);
					roomObject.SetLoad();
				}
			}
			else
			{
				if (DESlicense.Instance.IsGooglePlay() && !DESlicense.Instance.IsLicensed())
				{
					// Example: while unlicensed, if scene 3 is the first to need loading,
					// sceneAllowed becomes 3. Later, showing scene 5 only badges 5 and loads
					// nothing.
					if (sceneAllowed == -1)
					{
						sceneAllowed = snapIndex;
					}
					if (sceneAllowed != snapIndex)
					{
						DESwait.Instance.SetBadge(snapIndex);
						return;
					}
				}
				DESsnap.Instance.SetTouch(false);
				DESwait.Instance.SetPlay(snapIndex, false);
				SetLoad(snapIndex);
			}
		}
	}
}
