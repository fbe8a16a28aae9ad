/*
 * Base for analyzers on a DESaudio GameObject that turn audio into a value and publish its changes
 * and threshold crossings. A subclass overrides Analyze, the coroutine that SetAnalyze starts, and
 * passes each result to SetValue. SetValue raises OnValueEvent when the value changes, and
 * OnInsideEvent or OnOutsideEvent when it moves between three zones: below the minimum, within the
 * range, and above the maximum. SetForce makes the next SetValue publish even if the value is
 * unchanged.
 */
namespace landaRia.Utilities.Audio
{
	using UnityEngine;
	using global::System.Collections;
	using landaRia.Utilities.Events;

    [RequireComponent(typeof(DESaudio))]
	[DisallowMultipleComponent]
	public class DESplugin : MonoBehaviour 
	{
		#region PUBLIC PROPERTIES
		/// <summary>
		/// The thresholds are inclusive: a value equal to either one counts as inside.
		/// </summary>
		[Range(0f,1f)]
		[SerializeField]
		private float thresholdMin;
		[Range(0f,1f)]
		[SerializeField]
		private float thresholdMax = 1f;
        #endregion

        #region PRIVATE PROPERTIES
		protected float pluginValue;
		protected AudioSource audioSource;

		/// <summary>
		/// Last zone reported: -1 none yet, 0 below thresholdMin, 1 inside, 2 above thresholdMax.
		/// </summary>
		private int pluginBefore = -1;
		/// <summary>
		/// Set by SetForce and cleared after one publish.
		/// </summary>
		private bool forcePublish = false;
		#endregion

		#region EVENT DISPATCHERS
		public event DESeventDelegate<DESplugin> OnValueEvent;
		public event DESeventDelegate<DESplugin> OnInsideEvent;
		public event DESeventDelegate<DESplugin> OnOutsideEvent;
		#endregion

		protected void Awake ()
		{
			audioSource = GetComponent<AudioSource>();
		}

		public float GetValue ()
		{
			return pluginValue;
		}

		public void SetAnalyze ()
		{
			// Resetting the zone makes the first value published in a new run report inside or
			// outside; a first value equal to the last one is not published (see SetValue).
			pluginBefore = -1;
			StartCoroutine(Analyze());
		}

		/// <summary>
		/// Returns this so calls can be chained.
		/// </summary>
		protected DESplugin SetForce ()
		{
			forcePublish = true;
			return this;
		}

		protected void SetValue (float newValue)
		{
			// This is an exact float comparison, so repeating the same value without a force
			// publishes nothing.
			if( pluginValue != newValue || forcePublish == true )
			{
				pluginValue = newValue;

				forcePublish = false;

				if( OnValueEvent != null )
					OnValueEvent( new DESevent<DESplugin>( DESpluginEvents.OnValue, this ) );


				// With min 0.2 and max 0.8: 0.1 reports outside, 0.5 inside, 0.6 only a value
				// event, and 0.9 outside again, because above-max is a different zone from
				// below-min.
				if( pluginValue < thresholdMin )
				{
					if( pluginBefore != 0 )
					{
						pluginBefore = 0;
						if( OnOutsideEvent != null )
							OnOutsideEvent( new DESevent<DESplugin>( DESpluginEvents.OnOutside, this ) );
					}
				}
				else if( pluginValue > thresholdMax )
				{
					if( pluginBefore != 2 )
					{
						pluginBefore = 2;
						if( OnOutsideEvent != null )
							OnOutsideEvent( new DESevent<DESplugin>( DESpluginEvents.OnOutside, this ) );
					}
				}
				else
                {
					if( pluginBefore != 1 )
					{
						pluginBefore = 1;

						if( OnInsideEvent != null )
							OnInsideEvent( new DESevent<DESplugin>( DESpluginEvents.OnInside, this ) );
					}
				}
			}
		}

		#region AUDIO ANALYSIS
		/// <summary>
		/// The base version waits one frame and ends.
		/// </summary>
		protected virtual IEnumerator Analyze ()
        {
			yield return null;
		}
		#endregion
	}
}
