using System;
using UnityEngine;

using landaRia.System.Base;
using landaRia.Utilities.Events;

namespace landaRia.System.Frame
{
	/// <summary>
	/// Scene class for each Scene that could be loaded
	/// </summary>
	public class DESscene : DESframe
	{
		#region Events

		/// <summary>
		/// Called when scene is loaded
		/// </summary>
		public event DESeventDelegate<DESscene> OnLoadEvent;

        /// <summary>
		/// Called when scene is started
		/// </summary>
		public event DESeventDelegate<DESscene> OnStartEvent;

        /// <summary>
		/// Called when move option is pressed
		/// </summary>
		public event DESeventDelegate<DESscene> OnMoveEvent;

        /// <summary>
		/// Called before scene is hidden
		/// </summary>
		public event DESeventDelegate<DESscene> OnHideEvent;

        /// <summary>
		/// Called when scene is shown
		/// </summary>
		public event DESeventDelegate<DESscene> OnShowEvent;

		#endregion

		protected override void Start()
		{
			// Every scene must sit directly under a DESroot, otherwise Start throws before base
			// initialisation.
			DESobject parentObject = GetParent();

			if(parentObject == null)
			{
				throw new Exception(this+" has no parent of type DESroot.");
			}

			if(!(parentObject is DESroot))
			{
				throw new Exception(parentObject+" is parent of "+this+", but is not of type DESroot.");
			}

			// A scene only marks itself loaded and raises OnLoadEvent when its parent is the main
			// root, which DESroot.Awake arranges for scenes from additively loaded roots.
			if(DESroot.Instance == parentObject)
			{
				sceneLoaded = true;

                if(OnLoadEvent != null)
                {
                    OnLoadEvent(new DESevent<DESscene>(DESsceneEvents.OnLoad, this));
                }
			}
			base.Start();
		}

		private bool sceneStart = false;

		private bool sceneLoaded = false;

		/// <summary>
		/// Any event type not handled below is ignored.
		/// </summary>
		public void SetEvent(DESsceneEvents eventType)
		{
			if(eventType.Equals(DESsceneEvents.OnStart))
			{
				// OnStart fires at most once per scene, even though DESroot.Start and DESroot.Wait
				// can both request it.
				if(!sceneStart)
				{
					sceneStart = true;
	
					if(OnStartEvent != null)
					{
						OnStartEvent(new DESevent<DESscene>(DESsceneEvents.OnStart, this));
					}
				}

				return;
			}

			if(eventType.Equals(DESsceneEvents.OnMove))
			{
				if(OnMoveEvent != null)
				{
					OnMoveEvent(new DESevent<DESscene>(DESsceneEvents.OnMove, this));
				}

				return;
			}

			if(eventType.Equals(DESsceneEvents.OnShow))
			{
				if(OnShowEvent != null)
				{
					OnShowEvent(new DESevent<DESscene>(DESsceneEvents.OnShow, this));
				}

				return;
			}

			if(eventType.Equals(DESsceneEvents.OnHide))
			{
				if(OnHideEvent != null)
				{
					OnHideEvent(new DESevent<DESscene>(DESsceneEvents.OnHide, this));
				}

				return;
			}
		}

		public bool IsLoaded()
		{
			return sceneLoaded;
		}
	}
}
