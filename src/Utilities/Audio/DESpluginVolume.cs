/*
 * Tracks how loud one frequency band of the audio source is and reports it as a fraction of the
 * loudest level seen so far. While the source plays, Analyze runs once per frame: GetVolume
 * averages the spectrum bins for freqLow..freqHigh, GetAverage smooths that over the last five
 * frames, and the result is divided by normalizationMax, which is stored times 1000 and only ever
 * rises.
 */
using UnityEngine;
using System.Linq;
using System.Collections;

using landaRia.Utilities.Core;

namespace landaRia.Utilities.Audio {

    public class DESpluginVolume : DESplugin {
        [Range(0,24000)] public float freqLow = 2000;
        [Range(0,24000)] public float freqHigh = 4000;
		[Range(0,10)] public float normalizationMax = 5;

        private float[] freqData;
        private float[] filterData;

        private float filterSum;
        private int filterPosition;
        private int filterBefore;

        private int freqSamples = 256;
        private int freqMax = 24000;

		private int filterLength = 5;

        protected void Awake() {
            this.freqData = new float[freqSamples];
			base.Awake();
        }

        private float GetVolume(float fLow, float fHigh) {
            fLow = Mathf.Clamp(fLow, 20, freqMax);
            fHigh = Mathf.Clamp(fHigh, fLow, freqMax);

            audioSource.GetSpectrumData(this.freqData, 0, FFTWindow.BlackmanHarris);
            // With 256 bins over 24000 Hz, the default 2000..4000 Hz band maps to bins 21..42, so
            // 22 values are averaged.
            int n1 = Mathf.FloorToInt(fLow * this.freqSamples / this.freqMax);
            int n2 = Mathf.FloorToInt(fHigh * this.freqSamples / this.freqMax);
            n1 = Mathf.Min(n1, this.freqSamples - 1);
            n2 = Mathf.Min(n2, this.freqSamples - 1);
				
            float sum = 0;

            for (int i = n1; i <= n2; i++) {
                sum += this.freqData[i];
            }

            return sum / (n2 - n1 + 1);
        }

		private float GetAverage(float sampleData) {
			if (this.filterBefore == 0) {
				this.filterData = new float[filterLength];
			}
				
			// Running sum of a five-slot ring buffer; filterBefore counts filled slots, so the
			// first frames divide by 1, 2, 3 instead of 5.
			this.filterSum += sampleData - this.filterData[this.filterPosition];
			this.filterData[this.filterPosition++] = sampleData;

			if (this.filterPosition > this.filterBefore) {
				this.filterBefore = this.filterPosition;
			}

			this.filterPosition %= this.filterLength;

			return this.filterSum / this.filterBefore;
		}

        protected override IEnumerator Analyze() {
            while (audioSource.isPlaying) {
                float bandVolume = GetVolume(freqLow, freqHigh);

				float averageVolume = GetAverage(bandVolume);

				if (averageVolume > normalizationMax / 1000) {
					normalizationMax = averageVolume * 1000;
				}

				SetValue(DESmath.Relative(0, normalizationMax / 1000, averageVolume));

                yield return null;
            }
        }
    }
}
