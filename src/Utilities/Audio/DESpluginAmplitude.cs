/*
 * Measures the loudness of the audio passing through this GameObject and publishes it relative to
 * a running peak. OnAudioFilterRead runs on Unity's audio thread and smooths the samples into
 * amplitudeValue. Analyze reads that value once per frame while the source plays and passes it to
 * SetValue.
 */
namespace landaRia.Utilities.Audio
{
	using UnityEngine;
	using global::System.Collections;
	using landaRia.Utilities.Core;
    
    public class DESpluginAmplitude : DESplugin 
	{
        #region PUBLIC PROPERTIES
		[Range(0f,10f)]
		public float normMaximum = 1.5f;
        #endregion

        #region PRIVATE PROPERTIES
		private float   amplitudeValue;
		/// <summary>
		/// [0] holds the current smoothed value and [1] the previous one.
		/// </summary>
		private float[]	amplitudeSmooth = new float[2];
		#endregion

		protected void Awake ()
		{
            for( int i=0;i<2;i++ )
			    amplitudeSmooth[i] = 0f;
			base.Awake();
		}

		void OnAudioFilterRead (float[] data, int channels)
		{
			try
			{
				// Stepping by channels reads only the first channel of each interleaved frame.
				for (int i = 0; i < data.Length; i +=channels) 
				{
					float	getAmplitude = Mathf.Abs(data[i]);

					// One-pole low-pass: each sample moves the value 1% toward its magnitude. A
					// steady 0.5 input settles near 0.5, which becomes 3.5 after scaling by 7.
					amplitudeSmooth[0] = 0.01f*getAmplitude + 0.99f*amplitudeSmooth[1];
					amplitudeValue = amplitudeSmooth[0]*7f;

					amplitudeSmooth[1] = amplitudeSmooth[0];
				}
			}
			catch( global::System.Exception ex )
			{
				Debug.Log( "DESpluginAmplitude.OnAudioFilterRead() Exception: " + ex.Message );
			}
		}

		#region AUDIO ANALYSIS
		protected override IEnumerator Analyze ()
        {
			while (audioSource.isPlaying) 
			{
				// normMaximum only ever grows, so after a loud peak the same loudness maps to a
				// lower value.
				if( amplitudeValue > normMaximum )
					normMaximum = amplitudeValue;
				
				SetValue( DESmath.Relative( 0f, normMaximum, amplitudeValue ) );

				yield return null;
			}
		}
		#endregion
	}
}
