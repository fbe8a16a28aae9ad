/*
 * Turns a tempo into timed beat events for the AudioSource on the same GameObject. When the
 * DESmaster there raises its play event and something listens for beats, each DESbeatCounter
 * computes a beat period in samples from audioBpm and its note value. A coroutine then polls every
 * counter every loopTime milliseconds while the source plays, and each due counter raises
 * OnBeatEvent with its name. Timing is measured on AudioSettings.dspTime converted to samples, not
 * on the source's playback position.
 */
using System;
using System.Collections;

using UnityEngine;

using landaRia.Utilities.Events;

namespace landaRia.Utilities.Audio
{
    [RequireComponent(typeof (DESmaster))]
    [DisallowMultipleComponent]
    public class DESbeat : MonoBehaviour
    {
        public event DESrefererDelegate<DESbeat, string> OnBeatEvent;

        /// <summary>
        /// Polling interval in milliseconds; the default 30 waits 0.03 s between checks, which
        /// bounds how late a beat is reported.
        /// </summary>
        [SerializeField] [Range(0, 500)]
        private float loopTime = 30f;

        [SerializeField]
        internal float audioBpm;

        [SerializeField]
        private DESbeatCounter[] beatCounter;

        private AudioSource audioSource;

        /// <summary>
        /// Publish count of the counter that fired most recently.
        /// </summary>
        private int beatCount;

        private void Awake()
        {
            audioSource = GetComponent<AudioSource>();

            DESmaster beatMaster = GetComponent<DESmaster>();
            if (beatMaster != null)
            {
                beatMaster.OnPlayEvent += OnPlay;
            }

            foreach(DESbeatCounter item in beatCounter)
            {
                item.SetParent(this);
            }
        }

        public int GetCount()
        {
            return beatCount;
        }

        /// <summary>
        /// Does nothing without beat subscribers, so listeners must subscribe before play to get
        /// beats for that playback.
        /// </summary>
        private void OnPlay(DESevent eventObject)
        {
            if(OnBeatEvent != null)
            {
                // OnStart is deferred and looked up by its name string, so renaming it breaks this
                // call without a compile error.
                Invoke("OnStart", 0.0f);
            }
        }

        private void OnStart()
        {
            foreach (DESbeatCounter item in beatCounter)
            {
                item.SetPlay();
            }

            StartCoroutine(Check());
        }

        /// <summary>
        /// Stops once the source is not playing; a later play event starts a new loop and resets
        /// each counter's count.
        /// </summary>
        private IEnumerator Check()
        {
            while (audioSource.isPlaying)
            {
                foreach(DESbeatCounter item in beatCounter)
                {
                    if(item.GetCheck())
                    {
                        if(OnBeatEvent != null)
                        {
                            this.beatCount = item.GetCount();
                            OnBeatEvent(new DESreferer<DESbeat, string>(DESbeatEvents.OnBeat, this, item.name));
                        }
                    }
                }

                yield return new WaitForSeconds(loopTime / 1000f);
            }
        }
    }

    /// <summary>
    /// One beat grid: its period, optional offset and the number of beats published since SetPlay.
    /// </summary>
    [Serializable]
    public class DESbeatCounter
    {
        [SerializeField] [Range(1, 30)]
        private int beatScalar = 1;

        [SerializeField]
        private DESbeatValue beatValue;

        [SerializeField]
        private DESbeatValue beatOffset;

        [SerializeField]
        private bool negativeOffset;

        private struct DESbeatDecimals
        {
            private static float dottedBeatModifier = 1.5f;

            /// <summary>
            /// Beats per quarter note for each DESbeatValue, indexed by the enum's order, so the
            /// two must stay aligned; a dotted value divides by 1.5.
            /// </summary>
            public static float[] values =
                {0f, 4f, 4f / dottedBeatModifier, 2f, 2f / dottedBeatModifier, 1f, 1f / dottedBeatModifier, 0.5f, 0.5f / dottedBeatModifier, 0.25f, 0.25f / dottedBeatModifier};
        }

        public enum DESbeatValue
        {
            None,
            SixteenthBeat,
            SixteenthDottedBeat,
            EighthBeat,
            EighthDottedBeat,
            QuarterBeat,
            QuarterDottedBeat,
            HalfBeat,
            HalfDottedBeat,
            WholeBeat,
            WholeDottedBeat
        }

        private AudioSource audioSource;
        private DESbeat beatParent;

        private float nextBeatSample;
        private float samplePeriod;

        private float sampleOffset;
        private float currentSample;

        private int audioFrequency;

        private int publishCount;

        public string name = string.Empty;

        /// <summary>
        /// Must run before SetPlay, which reads the AudioSource and audioBpm through the parent;
        /// DESbeat.Awake calls it for every counter.
        /// </summary>
        public void SetParent(DESbeat paramParent)
        {
            beatParent = paramParent;
            audioSource = beatParent.GetComponent<AudioSource>();
        }

        public void SetPlay()
        {
            // Without a clip the counter keeps its previous values, since the sample rate comes
            // from the clip.
            if (audioSource.clip == null)
            {
                return;
            }

            audioFrequency = audioSource.clip.frequency;

            // Period in samples: at 120 bpm and 44100 Hz a QuarterBeat (1) gives 60 / 120 * 44100
            // = 22050, an EighthBeat (2) 11025 and a QuarterDottedBeat (1 / 1.5) 33075.
            samplePeriod = (60.0f / (beatParent.audioBpm * DESbeatDecimals.values[(int)beatValue])) * audioFrequency;
            if (beatOffset != DESbeatValue.None)
            {
                sampleOffset = (60.0f / (beatParent.audioBpm * DESbeatDecimals.values[(int)beatOffset])) * audioFrequency;
                if (negativeOffset == true)
                {
                    // A negative offset is expressed as a forward shift within one period: a
                    // SixteenthBeat offset of 5512.5 samples on a 22050 period becomes 16537.5.
                    sampleOffset = samplePeriod - sampleOffset;
                }
            }

            // Scaling both keeps the offset in proportion; beatScalar 2 turns the quarter grid
            // into one beat every 44100 samples.
            samplePeriod *= beatScalar;
            sampleOffset *= beatScalar;

            // The first beat falls due at this moment plus the offset.
            nextBeatSample = (float)AudioSettings.dspTime * audioFrequency;

            publishCount = 0;
        }

        public int GetCount()
        {
            return publishCount;
        }

        /// <summary>
        /// Advances by one period per due call, so if a poll comes several periods late the missed
        /// beats are reported on successive polls rather than at once.
        /// </summary>
        public bool GetCheck()
        {
            currentSample = (float)AudioSettings.dspTime * audioFrequency;

            if (currentSample >= (nextBeatSample + sampleOffset))
            {
                nextBeatSample += samplePeriod;
                publishCount++;

                return true;
            }

            return false;
        }
    }
}
