/*
 * A per-scene room controller that drives its scene's event sequence and sound. It listens to the
 * parent scene's start, show, move and hide events and, when a snap exists, to snap value changes.
 * On start, Routine hides the scene, moves it, and loads the scene's looped clips. It then fades
 * and destroys the matching preload texture, re-enables touch and shows the scene; without
 * DESstart it runs a timed sequence instead. Load marks the room, so the next hide stops and
 * unloads all scene audio. Snap values set the mixer's master volume.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using landaRia.Utilities.Events;
using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Audio;
using landaRia.System.Base;
using landaRia.System.Client;
using landaRia.System.Frame;
using landaRia.Project.Roof;
using landaRia.Project.Preload;

namespace landaRia.Project
{
	public class DESroom : DESapps
	{
		// ---------------------------------------------------------------
		// VARIABLES
		// ---------------------------------------------------------------
		
		public DEStvos TVOSDefault;
		public Transform TVOSCursor;
		private DESmaster roomMaster;
		private AudioSource roomAtmo;
		private AudioSource roomShow;
		[SerializeField]
		private AudioMixer roomMixer;
		/// <summary>
		/// Set by OnHide and cleared by OnShow. DEShouse reads it to decide whether an existing
		/// scene must be reloaded.
		/// </summary>
		private bool roomHidden;
		/// <summary>
		/// Set when Load completes, and cleared by OnHide after it releases audio, so each load
		/// leads to at most one release.
		/// </summary>
		private bool roomUnload;
		
		// ---------------------------------------------------------------
		// INITIALIZATION
		// ---------------------------------------------------------------
		
		protected override void Init()
		{
			DESscene sceneParent = GetParent<DESscene>();
			sceneParent.OnStartEvent += OnStart;
			sceneParent.OnShowEvent += OnShow;
			sceneParent.OnMoveEvent += OnMove;
			sceneParent.OnHideEvent += OnHide;
			if (DESsnap.Instance != null)
			{
				DESsnap.Instance.OnValueEvent += OnValue;
			}
			roomMaster = GetComponent<DESmaster>();
			Transform atmoObject = GetTrans("atmo");
			if (atmoObject != null)
			{
				roomAtmo = atmoObject.GetComponent<AudioSource>();
			}
			Transform showObject = GetTrans("show");
			if (showObject != null)
			{
				roomShow = showObject.GetComponent<AudioSource>();
			}
		}
		
		// ---------------------------------------------------------------
		// ACCESS
		// ---------------------------------------------------------------
		
		public DESmaster GetMaster()
		{
			return roomMaster;
		}
		
		public T GetFigure<T>() where T : DESfigure
		{
			return GetInter<T>();
		}
		
		public bool IsHidden()
		{
			return roomHidden;
		}
		
		// ---------------------------------------------------------------
		// STATE
		// ---------------------------------------------------------------
		
		public void SetLoad()
		{
			StartCoroutine(Show());
		}
		
		// ---------------------------------------------------------------
		// RESPONSE
		// ---------------------------------------------------------------
		
		private void OnStart(DESevent eventObject) 
		{
			// Non-preload rooms always run Routine. The preload room starts its atmosphere at once
			// and runs Routine only when there is no DESstart.
			if (!(this is DESpreload))
            {
                StartCoroutine(Routine());
            }
			else
			{
				roomAtmo.Play();
				if (DESstart.Instance == null)
				{
					StartCoroutine(Routine());
				}
			}
		}

		private void OnShow(DESevent eventObject)
		{
			// A room returning from hidden plays its show sound instead. Otherwise the atmosphere
			// starts if it is not already playing.
			if (roomShow != null && roomHidden)
			{
				roomShow.Play();
			}
			else if (roomAtmo != null && !roomAtmo.isPlaying)
			{
				roomAtmo.Play();
			}
			roomHidden = false;
		}
		
		private void OnMove(DESevent eventObject)
		{
			if (roomAtmo != null)
			{
				roomAtmo.Play();
			}
			// Only the preload room does this, and only once a roof scene exists. It destroys the
			// preload texture named by this room's class and frees unused assets.
			if (this is DESpreload && DESstart.Instance != null && DESstart.Instance.GetScene<DESroof>() != null)
			{
				Transform textureTrans = DESstart.Instance.GetScene<DESpreload>().GetTrans(GetClass());
				if (textureTrans != null)
				{
					DEStexture textureObject = textureTrans.GetComponent<DEStexture>();
					if (textureObject != null)
					{
						textureObject.SetDestroy();
						Resources.UnloadUnusedAssets();
					}
				}
			}
		}
		
		private void OnHide(DESevent eventObject) 
		{
			roomHidden = true;
			if (roomAtmo != null)
			{
				roomAtmo.Stop();
			}
			if (roomUnload)
			{
				roomUnload = false;
				// Every DESaudio under the scene is stopped if playing and then unloaded, which
				// releases what Load brought in.
				DESaudio[] audioList = GetParent<DESscene>().GetComponentsInChildren<DESaudio>();
				foreach (DESaudio audioItem in audioList)
				{
					if (audioItem.GetSource().isPlaying)
					{
						audioItem.SetStop();
					}
					audioItem.SetUnload();
				}
				Resources.UnloadUnusedAssets();
			}
		}
		
		private void OnValue(DESevent eventObject) 
		{
			// Volume is adjusted only while the atmosphere plays, or always if the room has none.
			if (roomAtmo == null || roomAtmo.isPlaying)
			{
				if (roomMixer != null)
				{
					int roomIndex = DESstart.Instance.GetIndex(GetParent<DESscene>());
					float sceneValue = DESsnap.Instance.GetValue(roomIndex);
					// Snap values outside 0 to 1 leave the volume unchanged. Inside that range,
					// the easing gets 1 minus the value with the constants 0 and -80.
					if (sceneValue >= 0f && sceneValue <= 1f)
					{
						roomMixer.SetFloat("MasterVolume", DESeasing.QuadIn(0f, -80f, 1f - sceneValue, 1f));
					}
				}
			}
		}
		
		// ---------------------------------------------------------------
		// COROUTINE
		// ---------------------------------------------------------------
		
		private IEnumerator Routine()
		{
			// hide head
			if (DESstart.Instance != null)
			{
				// The end-of-frame and fixed-update waits let hide handlers finish before the move
				// event. This matters for DESfigure's coroutine, which deactivates after a fixed
				// update and would otherwise undo the move's reactivation.
				GetParent<DESscene>().SetEvent(DESsceneEvents.OnHide);
                yield return new WaitForEndOfFrame();
                yield return new WaitForFixedUpdate();

                // start room
                GetParent<DESscene>().SetEvent(DESsceneEvents.OnMove);

				// load room
				yield return StartCoroutine(Load());
				// Ends the waiting state that DEShouse starts with SetPlay before loading.
				DESwait.Instance.SetStop();

				// hide preload
				tk2dSprite preloadSprite = DESstart.Instance.GetScene<DESpreload>().GetTrans(GetClass()).GetComponent<tk2dSprite>();
				// The preload scene's child named by this room's class is faded out over one
				// second before its texture is destroyed.
				yield return StartCoroutine(DESroutine.Fade(DESroutineType.Out, preloadSprite, 1f, DESeasing.QuartIn).GetEnumerator());
				Transform textureTrans = DESstart.Instance.GetScene<DESpreload>().GetTrans(GetClass());
				if (textureTrans != null)
				{
					DEStexture textureObject = textureTrans.GetComponent<DEStexture>();
					if (textureObject != null)
					{
						textureObject.SetDestroy();
						yield return Resources.UnloadUnusedAssets();
					}
				}

				// show, pre
				yield return new WaitForSeconds(0.1f);
				// Touch was disabled by DEShouse before loading and is turned back on just before
				// the scene is shown.
				DESsnap.Instance.SetTouch(true);
				GetParent<DESscene>().SetEvent(DESsceneEvents.OnShow);
			}
            // min test
            else
			{
				// Without DESstart, a timed stand-alone sequence runs, which sets DEShouse.level
				// to room at its end.
				yield return new WaitForSeconds(2f);
				GetParent<DESscene>().SetEvent(DESsceneEvents.OnHide);
				yield return new WaitForSeconds(1f);
				GetParent<DESscene>().SetEvent(DESsceneEvents.OnMove);
				yield return StartCoroutine(Load());
				yield return new WaitForSeconds(0.1f);
				GetParent<DESscene>().SetEvent(DESsceneEvents.OnShow);
				DEShouse.level = DEShouseLevel.room;
			}
		}
		
		private IEnumerator Show()
		{
			yield return new WaitForEndOfFrame();
			yield return StartCoroutine(Load());
			// Used by SetLoad when DEShouse reloads a hidden room: no hide or move events are
			// sent, only the load, wait stop, touch and show.
			DESwait.Instance.SetStop();
			DESsnap.Instance.SetTouch(true);
			GetParent<DESscene>().SetEvent(DESsceneEvents.OnShow);
		}
		
		private IEnumerator Load()
		{
			// load: loop
			DESaudio[] audioList = GetParent<DESscene>().GetComponentsInChildren<DESaudio>();
			foreach (DESaudio audioItem in audioList)
			{
				foreach (DESaudioClip audioClip in audioItem.audioClips)
				{
					// Only clips whose path contains "loop" are loaded, one after another, with
					// each load awaited.
					if (audioClip.path.Contains("loop"))
					{
						yield return audioItem.SetLoad(audioClip);
					}
				}
			}
			// Set only after every loop has loaded, so a coroutine stopped midway leaves it false
			// and OnHide releases nothing.
			roomUnload = true;
		}
	}
}
