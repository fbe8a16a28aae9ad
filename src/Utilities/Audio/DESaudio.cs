/*
 * Wraps a Unity AudioSource with a list of path-addressed clips, choosing, loading and playing
 * tracks and raising play, stop, track, end and beat events to subscribers. Tracks are picked by
 * index, path substring, enum name or direct clip. Entries with only a path are loaded from
 * Resources on demand, synchronously in SetTrack or asynchronously through the SetLoad coroutine.
 * SetPlay starts playback at zero or at the sample position of a DESmaster given through
 * SetMaster, then watches the source in a coroutine to report the end. Beats from a DESbeat on the
 * same GameObject are re-raised as this component's own beat event.
 */
using System;
using System.Collections;

using UnityEngine;

using landaRia.Utilities.Events;

using Random = UnityEngine.Random;

namespace landaRia.Utilities.Audio
{
    [RequireComponent(typeof(AudioSource))]
    [DisallowMultipleComponent]
    public class DESaudio : MonoBehaviour
    {
        public event DESeventDelegate<DESaudio> OnPlayEvent;
        public event DESeventDelegate<DESaudio> OnStopEvent;
        /// <summary>
        /// Raised from the Events coroutine once the source stops playing, whether the clip ran out
        /// or SetStop was called, so a stop is followed by an end event on a later frame.
        /// </summary>
        public event DESeventDelegate<DESaudio> OnEndEvent;
        public event DESeventDelegate<DESaudio> OnTrackEvent;

        /// <summary>
        /// Carries the name of the DESbeatCounter that fired, forwarded from DESbeat.
        /// </summary>
        public event DESrefererDelegate<DESaudio, string> OnBeatEvent;

        /// <summary>
        /// When set and a master is assigned, SetPlay starts from the master's current sample
        /// instead of zero.
        /// </summary>
        [SerializeField]
        private bool masterSync;

        [SerializeField]
        public DESaudioClip[] audioClips;

        private AudioSource audioSource;
        private DESmaster audioMaster;
        private DESplugin audioPlugin;
        private DESbeat audioBeat;

        /// <summary>
        /// Plugin and beat components are optional and stay null when absent; the members that use
        /// them check for null or return it as is.
        /// </summary>
        private void Awake()
        {
            audioSource = GetComponent<AudioSource>();
            audioPlugin = GetComponent<DESplugin>();
            audioBeat = GetComponent<DESbeat>();

            if (audioBeat != null)
            {
                audioBeat.OnBeatEvent += OnBeat;
            }
        }

        /// <summary>
        /// Stores the master and registers this component with it; afterwards SetPlay can read its
        /// sample position when masterSync is on.
        /// </summary>
        public void SetMaster(DESmaster paramMaster)
        {
            audioMaster = paramMaster;
            audioMaster.SetClient(this);
        }

        public void SetPlay()
        {
            if (audioSource != null)
            {
                // Subscribers see the play event before a default track is chosen and before
                // playback starts.
                if (OnPlayEvent != null)
                {
                    OnPlayEvent(new DESevent<DESaudio>(DESaudioEvents.OnPlay, this));
                }

                // With no clip assigned yet, the first list entry is chosen, loading it from
                // Resources if needed.
                if (audioSource.clip == null && audioClips.Length > 0)
                {
                    SetTrack(0);
                }

                if (masterSync && audioMaster != null)
                {
                    audioSource.timeSamples = audioMaster.GetSamples();
                }
                else
                {
                    audioSource.timeSamples = 0;
                }

                audioSource.Play();

                // Started after Play so the watcher's isPlaying loop does not end at once; each
                // call starts a separate watcher.
                StartCoroutine(Events());

                if (audioPlugin != null)
                {
                    audioPlugin.SetAnalyze();
                }
            }
        }

        public void SetStop()
        {
            // Stopping a source that is not playing does nothing and raises no event.
            if (audioSource != null && audioSource.isPlaying)
            {
                audioSource.Stop();

                if (OnStopEvent != null)
                {
                    OnStopEvent(new DESevent<DESaudio>(DESaudioEvents.OnStop, this));
                }
            }
        }

        /// <summary>
        /// Loads the entry at the index from Resources if it has a path but no clip, then makes it
        /// the source clip and raises the track event. An index outside the list, or an entry that
        /// still has no clip, leaves the source unchanged. Returns this for chaining, e.g.
        /// SetTrack(2).SetPlay().
        /// </summary>
        public DESaudio SetTrack(int audioIndex = 0)
        {
            if (audioClips != null && audioClips.Length > 0 && audioIndex >= 0 && audioIndex < audioClips.Length)
            {
                if (audioClips[audioIndex].HasToLoad())
                {
                    audioClips[audioIndex].clip = Resources.Load<AudioClip>(audioClips[audioIndex].path);
                }
            }

            if (audioSource != null && audioClips != null && audioIndex >= 0 && audioIndex < audioClips.Length)
            {
                if (audioClips[audioIndex].clip != null)
                {
                    audioSource.clip = audioClips[audioIndex].clip;

                    if (OnTrackEvent != null)
                    {
                        OnTrackEvent(new DESevent<DESaudio>(DESaudioEvents.OnTrack, this));
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Matches by substring of the path, not by equality: every matching entry that needs
        /// loading is loaded, then the first match in list order that has a clip is assigned. For
        /// example, "Intro" matches both "Music/Intro" and "Music/IntroLoop", and the earlier of
        /// the two wins.
        /// </summary>
        public DESaudio SetTrack(string audioName)
        {
            if (audioClips != null && audioClips.Length > 0)
            {
                foreach (DESaudioClip item in audioClips)
                {
                    if (item.path.Contains(audioName) && item.HasToLoad())
                    {
                        item.clip = Resources.Load<AudioClip>(item.path);
                    }
                }
            }

            if (audioSource != null && audioClips != null)
            {
                foreach (DESaudioClip item in audioClips)
                {
                    if (item.path.Contains(audioName))
                    {
                        if(item.clip != null)
                        {
                            audioSource.clip = item.clip;

                            if (OnTrackEvent != null)
                            {
                                OnTrackEvent(new DESevent<DESaudio>(DESaudioEvents.OnTrack, this));
                            }

                            break;
                        }
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Uses the enum member's name as the path substring.
        /// </summary>
        public DESaudio SetTrack(Enum audioName)
        {
            SetTrack((audioName).ToString());
            return this;
        }

        /// <summary>
        /// Assigns any clip, even one outside audioClips or null, in which case GetTrack then
        /// returns -1.
        /// </summary>
        public DESaudio SetTrack(AudioClip audioClip)
        {
            if (audioSource != null)
            {
                audioSource.clip = audioClip;
                if (OnTrackEvent != null)
                {
                    OnTrackEvent(new DESevent<DESaudio>(DESaudioEvents.OnTrack, this));
                }
            }
            return this;
        }

        /// <summary>
        /// Compares clip references, so it returns the lowest index holding the current clip, or -1
        /// when there is no clip or it is not in the list.
        /// </summary>
        public int GetTrack()
        {
            if (audioSource != null && audioClips != null)
            {
                for (int i = 0; i < audioClips.Length; i++)
                {
                    if (audioSource.clip != null && audioSource.clip == audioClips[i].clip)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Random.Range with integers excludes the upper bound, so the index runs from 0 to Length
        /// - 1; with an empty list it is 0 and SetTrack ignores it.
        /// </summary>
        public DESaudio SetRandom()
        {
            SetTrack(Random.Range(0, this.audioClips.Length));
            return this;
        }

        public DESplugin GetPlugin()
        {
            return audioPlugin;
        }

        /// <summary>
        /// Returns null when there is no plugin or it is not of type T.
        /// </summary>
        public T GetPlugin<T>() where T : DESplugin
        {
            return audioPlugin as T;
        }

        /// <summary>
        /// Falls back to 0 when no plugin is present.
        /// </summary>
        public float GetValue()
        {
            return audioPlugin != null ? audioPlugin.GetValue() : 0.0f;
        }

        public void SetSync(bool paramSync)
        {
            masterSync = paramSync;
        }

        public bool GetSync()
        {
            return masterSync;
        }

        public int GetLength()
        {
            return this.audioClips.Length;
        }

        public AudioSource GetSource()
        {
            return audioSource;
        }

        /// <summary>
        /// Coroutine that acts only on an entry found in audioClips by reference. Its asset is
        /// requested from Resources asynchronously if it has a path but no clip, and a clip that
        /// does not preload its data gets that data loaded, yielding one frame afterwards.
        /// </summary>
        public IEnumerator SetLoad(DESaudioClip audioClip)
        {
            if (audioClips != null)
            {
                foreach (DESaudioClip audioItem in audioClips)
                {
                    if (audioClip == audioItem)
                    {
                        if(audioClip.HasToLoad())
                        {
                            ResourceRequest audioRequest = Resources.LoadAsync(audioClip.path);
                            yield return audioRequest;

                            // Checked again after the wait so a clip assigned meanwhile, for
                            // example by SetTrack, is kept.
                            if (audioClip.clip == null)
                            {
                                audioClip.clip = audioRequest.asset as AudioClip;
                            }
                        }

                        if (audioClip.clip != null)
                        {
                            // Clips that preload their data already have it, so only the others
                            // need LoadAudioData.
                            if (audioClip.clip.preloadAudioData == false)
                            {
                                audioClip.clip.LoadAudioData();

                                yield return null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the source clip and frees the sample data of loaded clips that do not preload;
        /// the AudioClip objects stay in the list, so SetLoad can load their data again.
        /// </summary>
        public void SetUnload()
        {
            if (audioClips != null)
            {
                audioSource.clip = null;

                foreach (DESaudioClip audioItem in audioClips)
                {
                    if (audioItem.clip != null)
                    {
                        if (audioItem.clip.preloadAudioData == false)
                        {
                            if (audioItem.clip.loadState.Equals(AudioDataLoadState.Loaded))
                            {
                                audioItem.clip.UnloadAudioData();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Polls once per frame until the source stops, then raises the end event; pausing the
        /// source also ends the loop.
        /// </summary>
        IEnumerator Events()
        {
            while (audioSource.isPlaying)
            {
                yield return null;
            }

            if (OnEndEvent != null)
            {
                OnEndEvent(new DESevent<DESaudio>(DESaudioEvents.OnEnd, this));
            }
        }

        /// <summary>
        /// Re-raises a DESbeat beat as this component's beat event, keeping the counter name as
        /// referer.
        /// </summary>
        private void OnBeat(DESreferer<DESbeat, string> eventObject)
        {
            if (OnBeatEvent != null)
            {
                OnBeatEvent(new DESreferer<DESaudio, string>(DESaudioEvents.OnBeat, this, eventObject.referer));
            }
        }
    }

    [Serializable]
    public class DESaudioClip
    {
        public string path;

        public AudioClip clip;

        public bool HasToLoad()
        {
            return clip == null && path != null && path != string.Empty;
        }
    }
}
