/*
 * Estimates the dominant frequency of the playing clip each frame from an FFT peak and publishes
 * it relative to normMinimum and normMaximum. Analyze calls GetFundamentalFrequency every frame
 * while the source plays, and ignores results outside the range. When playback ends, SetZero
 * clears the value and raises OnZeroEvent.
 */
namespace landaRia.Utilities.Audio
{
	using UnityEngine;
	using global::System.Collections;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;

	public class DESpluginFrequency : DESplugin 
	{
        #region PUBLIC PROPERTIES
		[Range(0f,3000f)]
		public int normMinimum;
		[Range(0f,3000f)]
		public float normMaximum = 3000f;
        #endregion

        #region PRIVATE PROPERTIES
		/// <summary>
		/// FFT size passed to GetSpectrumData, which needs a power of two from 64 to 8192.
		/// </summary>
		private int		freqSamples = 8192;
        #endregion

		#region EVENT DISPATCHERS
		public event DESeventDelegate<DESpluginFrequency> OnZeroEvent;
		#endregion

		protected void Awake ()
		{
			freqData = new float[freqSamples]; 
			base.Awake();
		}

		private float GetFundamentalFrequency ()
		{
			audioSource.GetSpectrumData( freqData, 0, FFTWindow.BlackmanHarris );

			float fundamentalMagnitude = 0f;
			int fundamentalIndex = 0;
			// Skips bin 0, the constant offset, and scans only the lower half of the bins.
			for( int i = 1; i < freqSamples/2; i++ )
			{
				if( freqData[i] > fundamentalMagnitude )
                {
					fundamentalMagnitude = freqData[i];
					fundamentalIndex = i;
				}
			}
			// The bins span half the sample rate: bin index times half the rate over bin count;
			// with 44100 Hz, bin 100 gives 100*44100/(2*8192) = 269. The integer result drops any
			// fraction.
			return fundamentalIndex * audioSource.clip.frequency / (2 * freqSamples);
		}

		/// <summary>
		/// This writes pluginValue directly, bypassing SetValue, so no value or zone events are
		/// raised.
		/// </summary>
		private void SetZero ()
		{
			if( pluginValue != 0f )
			{
				pluginValue = 0f;
				if( OnZeroEvent != null )
					OnZeroEvent( new DESevent<DESpluginFrequency>( DESpluginFrequencyEvents.OnNull, this ) );
			}
		}

		#region AUDIO ANALYSIS
		private float[]	freqData;

		protected override IEnumerator Analyze ()
        {
			while (audioSource.isPlaying)
			{
				float freqFundamental = GetFundamentalFrequency();
				// A frequency outside the open range leaves the previous value and raises no
				// event.
				if( normMinimum < freqFundamental && freqFundamental < normMaximum )
				{
					SetValue( DESmath.Relative( normMinimum, normMaximum, freqFundamental ) );
				}
				yield return null;
			}
			SetZero();
		}
		#endregion
	}
}
