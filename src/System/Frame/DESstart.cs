/*
 * Loads a configured list of scenes additively, one at a time, and announces when every scene
 * marked for loading has arrived. Start subscribes to DESroot's load event and requests the first
 * pending scene. Each load callback stores the scene in its config entry by name, clears the busy
 * flag and asks for the next scene. When none remain, it raises the ready event after the frame
 * ends. Other code can look up loaded scenes by index or by the app type they contain.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

using landaRia.System.Base;
using landaRia.Utilities.Events;

namespace landaRia.System.Frame
{
	public class DESstart : DESapps
	{
		#region Classes

		/// <summary>
		/// One Inspector entry. frame stays null until a scene with a matching name reports that it
		/// has loaded. load marks the entry for automatic loading at startup.
		/// </summary>
		[Serializable]
		protected class DESsceneConfig
		{
			public DESscene frame = null;
			public bool load = false;
			public string name = string.Empty;
			public bool async = true;
    	}

		#endregion

		#region Events

		/// <summary>
		/// Called when scene is loaded
		/// </summary>
		public event DESrefererDelegate<DESstart, DESscene> OnLoadEvent;

        /// <summary>
		/// Called when all scenes to load are loaded
		/// </summary>
		public event DESeventDelegate<DESstart> OnReadyEvent;

		#endregion

		#region Static

		private static DESstart startSingleton;

		/// <summary>
		/// Gets singleton instance.
		/// </summary>
		/// <value>The instance.</value>
		public static DESstart Instance { get { return startSingleton; } }

		#endregion

		#region Configuration

		[SerializeField]
		protected DESsceneConfig[] sceneList;

		#endregion

		#region Start

        protected override void Awake()
        {
			// A second instance throws instead of replacing the singleton.
			if(Instance != null)
			{
				throw new Exception("DESstart is not allowed to have multiple Instances.");
			}

			startSingleton = this;

			base.Awake();
		}

		protected override void Start()
		{
			base.Start();

			bool isLandscape = Screen.width > Screen.height;
			// Picks "4x" when the shorter screen side exceeds 768 or on tvOS. For example,
			// 1024x768 landscape gives "2x" and 1536x2048 portrait gives "4x".
			tk2dSystem.CurrentPlatform = ((isLandscape && Screen.height > 768) || (!isLandscape && Screen.width > 768) || Application.platform == RuntimePlatform.tvOS ? "4x" : "2x");

			// Subscribes before SetNext so that the callback for the first load is received.
			DESroot.Instance.OnLoadEvent += OnLoad;

			SetNext();
		}

		#endregion

		#region Level Management

		/// <summary>
		/// Set while a load is pending. It blocks further SetLoad calls until OnLoad clears it.
		/// </summary>
		private bool sceneLoading = false;

		private bool sceneReady= false;

		/// <summary>
		/// Don't call this from hierscene, but Spawn scene like hierMenu
		/// </summary>
		/// <param name="sceneIndex"></param>
		public void SetLoad(int sceneIndex)
		{
			if(!sceneLoading)
			{
				// An out-of-range index does nothing and leaves sceneLoading false.
				if (sceneIndex >= 0 && sceneIndex < sceneList.Length)
				{
					sceneLoading = true;
					if(sceneList[sceneIndex].async)
					{
						SceneManager.LoadSceneAsync(sceneList[sceneIndex].name, LoadSceneMode.Additive);
					}
					else
					{
						SceneManager.LoadScene(sceneList[sceneIndex].name, LoadSceneMode.Additive);
					}
				}
			}
		}

		public DESscene GetScene(int sceneIndex)
		{
			if (sceneIndex >= 0 && sceneIndex < sceneList.Length)
			{
				return sceneList[sceneIndex].frame;
			}

			return null;
		}

		public DESscene GetScene<T>() where T : DESapps
		{
			foreach(DESsceneConfig scene in sceneList)
			{
				if(scene.frame != null)
				{
					if(scene.frame.GetApps<T>() != null)
					{
						return scene.frame;
					}
				}
			}

			return null;
		}

		public int GetTotal()
		{
			return sceneList.Length;
		}

		/// <summary>
		/// Counts every entry that has a frame, including entries not marked load.
		/// </summary>
		public int GetLoaded()
		{
			int count = 0;

			foreach(DESsceneConfig scene in sceneList)
			{
				if(scene.frame != null)
				{
					count++;
				}
			}

			return count;
		}

		public int GetIndex(DESscene sceneObject)
		{
			for (int index = 0; index < sceneList.Length; index ++)
			{
				// A null argument never matches, because entries with null frames are skipped.
				if(sceneList[index].frame != null && sceneList[index].frame == sceneObject)
				{
					return index;
				}
			}

			return -1;
		}

		#endregion

		#region Scene Load Callback

		/// <summary>
		/// On Scene Load handler
		/// </summary>
		/// <param name="eventObject"></param>
		private void OnLoad(DESreferer<DESroot, DESscene> eventObject)
		{
			DESscene sceneObject = eventObject.referer;

			foreach(DESsceneConfig scene in sceneList)
			{
				// Matches on the scene object's name, and only the first entry with that name
				// receives the frame.
				if(scene.name == sceneObject.name)
				{
					scene.frame = sceneObject;
					break;
				}
			}

			sceneLoading = false;

			if(OnLoadEvent != null)
			{
				OnLoadEvent(new DESreferer<DESstart, DESscene>(DESstartEvents.OnLoad, this, sceneObject));
			}

			// A false result means every load-marked entry has a frame, so readiness is signalled.
			if(!SetNext())
			{
				StartCoroutine(Wait(sceneObject));
			}
		}

		/// <summary>
		/// Requests the first load-marked entry that still lacks a frame and returns true. Returns
		/// false once all of them are loaded.
		/// </summary>
		private bool SetNext()
		{
			int count = 0;
			int total = 0;

			foreach (DESsceneConfig scene in sceneList)
			{
				if (scene.load)
				{
					total ++;
		
					if(scene.frame != null)
					{
						count ++;
					}
				}
			}
	
			if(count < total)
			{
				for (int index = 0; index < sceneList.Length; index ++)
				{
					DESsceneConfig scene = sceneList[index];
		
					if (scene.load && scene.frame == null)
					{
						SetLoad(index);
						return true;
					}
				}
			}

			return false;
		}

		IEnumerator Wait(DESscene sceneObject)
		{
			yield return new WaitForEndOfFrame();

			// Fires at most once. sceneReady is set only when a handler ran, so if there are no
			// subscribers a later pass can still fire.
			if(OnReadyEvent != null && !sceneReady)
			{
				OnReadyEvent(new DESevent<DESstart>(DESstartEvents.OnReady, this));
				sceneReady = true;
			}
		}

		#endregion
	}
}
