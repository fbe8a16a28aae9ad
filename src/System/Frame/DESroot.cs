using System;
using System.Collections;
using UnityEngine;

using landaRia.System.Base;
using landaRia.Utilities.Events;

namespace landaRia.System.Frame
{
	/// <summary>
	/// Handle DESframe despawn, preload and allows splash
	/// </summary>
	public class DESroot : DESframe
	{
		#region Events

		/// <summary>
		/// Called when scene is loaded
		/// </summary>
		public event DESrefererDelegate<DESroot, DESscene> OnLoadEvent;

		#endregion

		private static DESroot rootInstance;

		/// <summary>
		/// get Singleton Instance
		/// </summary>
		public static DESroot Instance { get { return rootInstance; } }

		/// <summary>
		/// Awake base class.
		/// </summary>
		protected override void Awake()
		{

			// Only the root that holds the DESstart becomes the singleton, and a second such root
			// throws; roots from additively loaded scenes never set Instance.
			if(GetComponentInChildren<DESstart>() != null)
			{
				if(Instance != null)
				{
					throw new Exception("DESroot is not allowed to have multiple Instances.");
				}
				rootInstance = this;
			}

			// A secondary root destroys the main root's "splash" game and hands its DESscene to
			// the main root, so the main root's OnLoad runs when that scene loads.
			if(Instance != null && Instance != this)
			{
				GameObject splashGame = Instance.GetGame(new string[] { "splash" });

				if(splashGame != null)
				{
					UnityEngine.Object.Destroy(splashGame);
				}

				DESscene sceneObject = GetComponentInChildren<DESscene>();

				if(sceneObject != null)
				{
					Instance.SetChild(sceneObject);
					sceneObject.OnLoadEvent += Instance.OnLoad;
				}
			}

			base.Awake();
		}

		/// <summary>
		/// Start base class.
		/// </summary>
		protected override void Start()
		{
			// A root must be top-level; this check runs before any initialisation.
			if(GetParent() != null)
			{
				throw new Exception("DESroot ist not allowed to have a parent DESobject.");
			}

			base.Start();

			SetInit();

			DESscene sceneObject = GetChild<DESscene>();

			if(sceneObject != null && !sceneObject.IsLoaded())
			{
				sceneObject.SetEvent(DESsceneEvents.OnStart);
			}
		}

		/// <summary>
		/// On Scene Load handler
		/// </summary>
		/// <param name="eventObject"></param>
		private void OnLoad(DESevent eventObject)
		{
			// Only the main root forwards scene loads.
			if(Instance == this)
			{
				DESscene sceneObject = eventObject.target as DESscene;

				if(sceneObject != null)
				{
					StartCoroutine(Wait(sceneObject));
				}
			}
		}

		/// <summary>
		/// Invokes event to notify DESscene.
		/// </summary>
		/// <returns>The wait.</returns>
		/// <param name="sceneObject">Scene object.</param>
		IEnumerator Wait(DESscene sceneObject)
		{
			sceneObject.SetInit();
			sceneObject.SetEvent(DESsceneEvents.OnStart);

			// OnLoadEvent fires at the end of the frame, after the scene's start handlers have
			// run.
			yield return new WaitForEndOfFrame();

			if(OnLoadEvent != null)
			{
				OnLoadEvent(new DESreferer<DESroot, DESscene>(DESrootEvents.OnLoad, this, sceneObject));
			}
		}
	}
}
