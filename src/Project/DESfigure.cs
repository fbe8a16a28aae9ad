/*
 * An interactive scene element that follows its parent scene's hide, move and show events and
 * turns touch input into its own touch, show, hide and switch events. Pre subscribes to the scene
 * found through GetRoom and registers a touch handler with DESinput. Touches are dropped while the
 * snap is changing, while the figure is hidden, or while it is disabled. On the scene's move the
 * object is activated and unhidden, and on show it is enabled once. On hide a coroutine stops
 * audio, resets status, raises OnHideEvent and then deactivates the object after a fixed update.
 */
using UnityEngine;
using System.Collections;
using landaRia.Utilities.Events;
using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Audio;
using landaRia.System.Base;
using landaRia.System.Client;
using landaRia.System.Frame;

namespace landaRia.Project
{
	public class DESfigure : DESinter
	{
		// ---------------------------------------------------------------
		// EVENTS
		// ---------------------------------------------------------------
		
		public event DESeventDelegate<DESfigure> OnTouchEvent;
		public event DESeventDelegate<DESfigure> OnShowEvent;
		public event DESeventDelegate<DESfigure> OnHideEvent;
		public event DESeventDelegate<DESfigure> OnSwitchEvent;
		
		// ---------------------------------------------------------------
		// VARIABLES
		// ---------------------------------------------------------------
		
		public int roomIndex;
		public bool switchFirst = true;
		private DESroom figureRoom;
		private DESaudio audioManager;
		private Collider2D figureCollider;
		private bool figureHidden = true;
		
		// ---------------------------------------------------------------
		// INITIALIZATION
		// ---------------------------------------------------------------
		
		protected override void Pre()
		{
			// GetRoom resolves the room through the figure's own parent scene, and these
			// subscriptions go to that room's parent scene.
			GetRoom().GetParent<DESscene>().OnHideEvent += OnHide;
			GetRoom().GetParent<DESscene>().OnMoveEvent += OnMove;
			GetRoom().GetParent<DESscene>().OnShowEvent += OnShow;
			// Routes DESinput touches for this transform and the "touch" key to OnTouch, which
			// records the hit collider.
			DESinput.Instance.SetFind(transform, "touch", new DESrefererDelegate<Collider2D, HedgehogTeam.EasyTouch.Gesture>(OnTouch), DESinputEvents.OnTouch);
		}
		
		// ---------------------------------------------------------------
		// ACCESS
		// ---------------------------------------------------------------
		
		public DESroom GetRoom()
		{
			// The result is cached after the first non-null lookup, so a call made before the room
			// exists returns null and tries again next time.
			if (figureRoom == null)
			{
				figureRoom = GetParent<DESscene>().GetApps<DESroom>();
			}
			return figureRoom;
		}
		
		public T GetRoom<T>() where T : DESroom
		{
			if (figureRoom == null)
			{
				GetRoom();
			}
			// Returns null when the cached room is not a T, because the cast uses as.
			return figureRoom as T;
		}
		
		public DESaudio GetAudio()
		{
			if (audioManager == null)
			{
				// Looked up only while the field is null, so without a DESaudio on this object
				// every call repeats the lookup and returns null.
				audioManager = GetComponent<DESaudio>();
				if (audioManager != null && audioManager.GetSync())
				{
					// Synced audio is given the room's DESmaster, so it shares the room's master.
					audioManager.SetMaster(GetRoom().GetMaster());
				}
			}
			return audioManager;
		}
		
		public void SetHidden(bool paramHidden)
		{
			figureHidden = paramHidden;
		}
		
		public bool IsHidden()
		{
			return figureHidden;
		}
		
		// ---------------------------------------------------------------
		// STATE
		// ---------------------------------------------------------------
		
		public virtual void SetSwitch()
		{
			// Reads the field directly, so audio is stopped only if GetAudio has already resolved
			// it.
			if (audioManager != null)
			{
				audioManager.SetStop();
			}
			if (switchFirst)
			{
				// With switchFirst at its default true, status is reset to its first value before
				// OnSwitch listeners run.
				GetStatus().SetFirst();
			}
			if (OnSwitchEvent != null)
			{
				OnSwitchEvent(new DESevent<DESfigure>(DESfigureEvents.OnSwitch, this));
			}
		}
		
		public void SetTouch()
		{
			// Uses the same gate as OnTouch, but it leaves figureCollider unchanged, so GetTouch
			// still returns the last real hit.
			if ((DESsnap.Instance != null && DESsnap.Instance.IsChanging()) || figureHidden || !GetEnable())
			{
				return;
			}
			if (OnTouchEvent != null)
			{
				OnTouchEvent(new DESevent<DESfigure>(DESfigureEvents.OnTouch, this));
			}
		}
		
		public Collider2D GetTouch()
		{
			return figureCollider;
		}

		// ---------------------------------------------------------------
		// RESPONSE
		// ---------------------------------------------------------------

		private void OnHide(DESevent eventObject)
		{
			// Marked hidden at once, so touches are refused during the fixed-update wait before
			// deactivation.
			figureHidden = true;
			StartCoroutine(Routine());
		}

		private void OnMove(DESevent eventObject)
		{
			figureHidden = false;
			// Undoes Routine's deactivation and lets touches through again.
			gameObject.SetActive(true);
		}

		private void OnShow(DESevent eventObject)
		{
			// OnShowEvent fires only on the change from disabled to enabled, so repeated scene
			// shows raise it once.
			if (!GetEnable())
			{
				SetEnable(true);
				if (OnShowEvent != null)
				{
					OnShowEvent(new DESevent<DESfigure>(DESfigureEvents.OnShow, this));
				}
			}
		}
		
		private void OnTouch(DESreferer<Collider2D, HedgehogTeam.EasyTouch.Gesture> eventObject)
		{
			if ((DESsnap.Instance != null && DESsnap.Instance.IsChanging()) || figureHidden || !GetEnable())
			{
				return;
			}
			// Stored before listeners run, so they can read it through GetTouch.
			figureCollider = eventObject.target;
            DESinput.Instance.SetCancel();
            if (OnTouchEvent != null)
			{
				OnTouchEvent(new DESevent<DESfigure>(DESfigureEvents.OnTouch, this));
			}
		}
		
		// ---------------------------------------------------------------
		// COROUTINE
		// ---------------------------------------------------------------

		private IEnumerator Routine()
		{
			// Calls GetAudio rather than reading the field, so the audio is resolved and synced
			// here even if nothing requested it earlier.
			if (GetAudio() != null)
			{
				audioManager.SetStop();
			}
			GetStatus().SetFirst();
			if (OnHideEvent != null)
			{
				OnHideEvent(new DESevent<DESfigure>(DESfigureEvents.OnHide, this));
			}
			// OnHideEvent listeners get one physics step while the figure is still enabled and
			// active.
			yield return new WaitForFixedUpdate();
			SetEnable(false);
			gameObject.SetActive(false);
		}
	}
}
