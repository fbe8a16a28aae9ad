/*
 * Plays one AudioSource as the master track for registered DESaudio clients and republishes its
 * playback as events. Clients register through SetClient; a synced client that starts playing
 * starts the master, and a client that stops only stops the master once no synced client is still
 * playing. SetPlay starts a per-frame coroutine that raises update events, loop events (seen when
 * the normalized position drops) and time events for marks added with SetTime. Each mark fires
 * once per pass and is rearmed on every loop. Beats from an optional DESbeat on the same
 * GameObject are passed on as OnBeatEvent.
 */
namespace landaRia.Utilities.Audio
{
	using UnityEngine;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using landaRia.Utilities.Base;
	using landaRia.Utilities.Events;

    [RequireComponent(typeof(AudioSource))]
	[DisallowMultipleComponent]
	public class DESmaster : MonoBehaviour 
	{
        #region PUBLIC PROPERTIES
		/// <summary>
		/// Clips for SetTrack to choose from; SetPlay falls back to index 0 when the source has no
		/// clip yet.
		/// </summary>
		public AudioClip[] audioTracks;
		#endregion

		#region PRIVATE PROPERTIES
		private AudioSource audioSource;
		/// <summary>
		/// OnStop scans this list to decide whether the master may stop. Registering the same
		/// client twice adds it twice and subscribes its handlers twice.
		/// </summary>
		private List<DESaudio> masterClients   = new List<DESaudio>();

		private DESbeat audioBeat;

		/// <summary>
		/// Marks from SetTime, checked every frame by Events.
		/// </summary>
		private List<DEStime> timeList = new List<DEStime>();

		/// <summary>
		/// One time mark: time is a normalized position from 0 to 1, compared with GetNorm, and
		/// dispatch records whether it has fired since the last loop.
		/// </summary>
		public class DEStime
		{
			public float time=-1f;
			public bool dispatch;
		}

		#endregion

		#region EVENT DISPATCHERS
		public event DESeventDelegate<DESmaster> OnPlayEvent;
		public event DESeventDelegate<DESmaster> OnStopEvent;
		public event DESeventDelegate<DESmaster> OnLoopEvent;
		public event DESeventDelegate<DESmaster> OnUpdateEvent;

		public event DESrefererDelegate<DESmaster, float> OnTimeEvent;
		public event DESrefererDelegate<DESmaster, string> OnBeatEvent;
		#endregion

		private void Awake ()
		{
			audioSource = GetComponent<AudioSource>();
			// DESbeat is optional; without it OnBeatEvent never fires.
			audioBeat = GetComponent<DESbeat>();
			if( audioBeat != null )
				audioBeat.OnBeatEvent += OnBeat;
		}

		public void SetClient (DESaudio audioClient)
        {
			masterClients.Add( audioClient );

			audioClient.OnPlayEvent += OnPlay;
			audioClient.OnStopEvent += OnStop;
		}

		public void SetPlay ()
		{
			// The isPlaying guard keeps a second SetPlay during playback from starting another
			// Events coroutine.
			if( audioSource != null && audioSource.isPlaying == false )
			{
				if( audioSource.clip == null && audioTracks.Length > 0 )
					SetTrack( 0 );
				audioSource.Play();

				if( OnPlayEvent != null )
					OnPlayEvent( new DESevent<DESmaster>( DESmasterEvents.OnPlay, this ) );
				
				// The coroutine ends by itself once the source stops playing.
				StartCoroutine(Events());
			}
		}

		public void SetStop ()
		{
			// The stop event is raised before Stop(), so listeners still see the source playing at
			// its last position.
			if( audioSource != null && audioSource.isPlaying == true )
			{
				// DISPARA EVENTO STOP
				if( OnStopEvent != null )
					OnStopEvent( new DESevent<DESmaster>( DESmasterEvents.OnStop, this ) );
				
				audioSource.Stop();
			}
		}

		public void SetTrack (int audioIndex)
		{
			// An index at or past the end of audioTracks leaves the current clip unchanged.
			if( audioSource != null && audioTracks != null && audioIndex < audioTracks.Length )
				audioSource.clip = audioTracks[audioIndex];
		}

		public AudioSource GetSource ()
		{
			return audioSource;
		}

		public float GetNorm ()
        {
            if( audioSource == null || audioSource.clip == null )
                return 0f;
            // Playback position from 0 to 1, e.g. 22050 of 88200 samples gives 0.25; the 1f forces
            // float division.
            return 1f*audioSource.timeSamples / audioSource.clip.samples;
		}

		public int GetSamples ()
        {
            if( audioSource == null || audioSource.clip == null )
                return 0;
            return audioSource.timeSamples;
		}

		/// <summary>
		/// paramTime is a normalized position, not seconds. A mark added behind the current
		/// position fires on the next frame, because it starts undispatched.
		/// </summary>
		public void SetTime (float paramTime)
		{
			DEStime newTime = new DEStime();
			newTime.time = paramTime;
			timeList.Add( newTime );
		}
		#region INTERACTION HANDLERS
		private void OnPlay (DESevent<DESaudio> eventObject)
		{
			// Only clients that report sync start the master.
			if( eventObject.target.GetSync() == true )
			{
				SetPlay();
			}
		}

		private void OnStop (DESevent eventObject)
		{
			// Any synced client still playing keeps the master running.
			foreach( DESaudio audioClient in masterClients )
			{
				if( audioClient != null && audioClient.GetSync() == true && audioClient.GetSource().isPlaying == true )
				{
					return;
				}
			}
			SetStop();
		}

		private void OnBeat (DESreferer<DESbeat, string> eventObject)
		{
			if( OnBeatEvent != null )
				OnBeatEvent( new DESreferer<DESmaster, string>( DESmasterEvents.OnBeat, this, eventObject.referer ) );
		}
		#endregion

		private IEnumerator Events ()
		{	
			// Position from the previous frame; a later, smaller position means playback wrapped
			// around.
			float normValue = GetNorm();

			while( audioSource.isPlaying == true )
			{
				if( OnUpdateEvent != null )
					OnUpdateEvent( new DESevent<DESmaster>( DESmasterEvents.OnUpdate, this ) );

				// E.g. 0.98 on one frame and 0.02 on the next counts as a loop and rearms every
				// mark.
				if( normValue > GetNorm() )
				{
					if( OnLoopEvent != null )
						OnLoopEvent( new DESevent<DESmaster>( DESmasterEvents.OnLoop, this ) );
					
					if( timeList.Count > 0 )
					foreach (DEStime timeItem in timeList) 
					{
						timeItem.dispatch = false;
					}
				}

				normValue = GetNorm();

				// Marks are only checked while OnTimeEvent has listeners, so marks passed with no
				// listener all fire on the first frame after one subscribes.
				if( OnTimeEvent != null && timeList.Count > 0 )
					foreach (DEStime timeItem in timeList) 
					{
						// The comparison is strict, so a mark at 0 fires only once the position
						// moves past zero.
						if( timeItem.dispatch == false && normValue > timeItem.time )
						{
							timeItem.dispatch = true;
							OnTimeEvent( new DESreferer<DESmaster, float>( DESmasterEvents.OnTime, this, timeItem.time ) );
						}
					}

				yield return null;
			}
		}
	}
}
