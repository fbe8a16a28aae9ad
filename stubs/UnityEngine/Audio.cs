// Stand-in for Unity's audio (AudioClip, AudioSource, AudioSettings, AudioMixer and its
// snapshots): not Unity. Nothing is heard: a clip is a blank placeholder with a name and a
// length; a source plays it in game time, advancing time and timeSamples with the frames and its
// pitch, and stops at the clip's end unless it loops. Each clip played, stopped or ended, and each
// snapshot taken, is written to the trace.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }
	public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

	public class AudioClip : Object
	{
		/// <summary>Stand-in: the length of a placeholder clip whose length nobody gave.</summary>
		public const float PlaceholderSeconds = 2f;

		public AudioClip() { }

		/// <summary>Stand-in only: a blank clip of that name and length at 44.1 kHz.</summary>
		public AudioClip(string name, float seconds)
		{
			this.name = name;
			frequency = 44100;
			samples = Mathf.RoundToInt(seconds * frequency);
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}

		public int samples { get; private set; }
		public int frequency { get; private set; } = 44100;
		public int channels { get; private set; } = 2;
		public float length => frequency > 0 ? (float)samples / frequency : 0f;
		public bool preloadAudioData { get; set; } = true;
		public AudioDataLoadState loadState { get; private set; } = AudioDataLoadState.Loaded;
		public bool LoadAudioData() { loadState = AudioDataLoadState.Loaded; return true; }
		public bool UnloadAudioData() { loadState = AudioDataLoadState.Unloaded; return true; }

		/// <summary>A blank clip: every sample is silence.</summary>
		public bool GetData(float[] data, int offsetSamples)
		{
			global::System.Array.Clear(data, 0, data.Length);
			return true;
		}
	}

	public static class AudioSettings
	{
		/// <summary>The audio clock in seconds, running with game time.</summary>
		public static double dspTime => Time.time;
		public static int outputSampleRate => 44100;
	}

	public class AudioSource : Behaviour
	{
		internal static readonly List<AudioSource> all = new List<AudioSource>();
		float position;
		bool playing;

		AudioClip clipValue;

		/// <summary>A source given another clip stops, as in Unity.</summary>
		public AudioClip clip
		{
			get => clipValue;
			set
			{
				if (value == clipValue) return;
				if (playing) Stop();
				clipValue = value;
				position = 0f;
			}
		}

		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float panStereo { get; set; }
		public bool playOnAwake { get; set; }
		public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
		public bool isPlaying => playing;

		internal override void OnAttached() => all.Add(this);
		internal override void EngineAwake() { if (playOnAwake && clip != null) Play(); }
		internal override void EngineDisable() { if (playing) Stop(); }
		internal override void EngineDestroy() => all.Remove(this);

		public float time
		{
			get => position;
			set => position = clip == null ? 0f : Mathf.Clamp(value, 0f, clip.length);
		}

		public int timeSamples
		{
			get => clip == null ? 0 : Mathf.Min(clip.samples, (int)(position * clip.frequency));
			set => position = clip == null ? 0f : Mathf.Clamp((float)value / clip.frequency, 0f, clip.length);
		}

		public void Play()
		{
			if (clip == null || !isActiveAndEnabled) return;
			playing = true;
			Trace.Write("play " + Trace.Path(this) + " " + clip.name);
		}

		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
		{
			if (oneShot != null) Trace.Write("play " + Trace.Path(this) + " " + oneShot.name);
		}

		public void Stop()
		{
			if (!playing) return;
			playing = false;
			position = 0f;
			Trace.Write("stop " + Trace.Path(this) + " " + clip?.name);
		}

		public void Pause() => playing = false;
		public void UnPause() => playing = clip != null;

		/// <summary>A blank clip: the spectrum is silence.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => global::System.Array.Clear(samples, 0, samples.Length);
		public void GetOutputData(float[] samples, int channel) => global::System.Array.Clear(samples, 0, samples.Length);

		internal static void TickAll(float dt)
		{
			foreach (AudioSource s in all.ToList())
			{
				if (Alive(s) && s.playing) s.Tick(dt);
			}
		}

		void Tick(float dt)
		{
			if (clip == null || clip.length <= 0f)
			{
				playing = false;
				return;
			}
			position += dt * Mathf.Abs(pitch);
			if (position < clip.length) return;
			if (loop)
			{
				position %= clip.length;
				return;
			}
			playing = false;
			position = 0f;
			Trace.Write("end " + Trace.Path(this) + " " + clip.name);
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; internal set; }
	}

	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		readonly List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();

		/// <summary>Stand-in only: the mixer's current snapshot.</summary>
		public AudioMixerSnapshot current { get; internal set; }

		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);

		public AudioMixerSnapshot FindSnapshot(string name)
		{
			AudioMixerSnapshot s = snapshots.FirstOrDefault(x => x.name == name);
			if (s == null)
			{
				s = new AudioMixerSnapshot { name = name, audioMixer = this };
				snapshots.Add(s);
			}
			return s;
		}
	}

	public class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer { get; internal set; }

		public void TransitionTo(float timeToReach)
		{
			audioMixer.current = this;
			Trace.Write("snapshot " + audioMixer.name + " " + name);
		}
	}
}
