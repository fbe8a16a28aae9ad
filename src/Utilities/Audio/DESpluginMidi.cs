/*
 * Drives the plugin value from note timing text instead of from audio analysis. Each midiNotes
 * entry belongs to one track and holds lines of note, start and end, which are parsed into a
 * DESmidiConfig; DESaudio track events pick the config in use. Every frame, Analyze matches the
 * clip time plus timeShift against the note intervals. Entering a note publishes its pitch
 * relative to the track's lowest and highest notes, or its rank when normRange is set. Entering a
 * gap measures the silence and raises OnNullEvent once. The getters expose the current note, its
 * length, the gap and the time to the next note.
 */
namespace landaRia.Utilities.Audio
{
	using UnityEngine;
	using global::System.Collections;
	using global::System.Collections.Generic;
    using landaRia.Utilities.Base;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;

	public class DESpluginMidi : DESplugin 
	{
        #region PUBLIC PROPERTIES
		[Range(-1f,1f)]
		[SerializeField]
		private float timeShift;
		[SerializeField]
		private bool normRange;
		[SerializeField]
		[Multiline(10)]
		private string[] midiNotes;
        #endregion

		#region PRIVATE PROPERTIES
		/// <summary>
		/// One config per midiNotes entry, indexed by track.
		/// </summary>
		private List<DESmidiConfig> midiList;
		private DESmidiConfig midiCurrent;

        private int     midiValue;
		/// <summary>
		/// Duration in seconds of the note last entered.
		/// </summary>
		private float	midiLength;
		/// <summary>
		/// Length in seconds of the current silence, set when a gap begins.
		/// </summary>
		private float	midiNull;
		#endregion

		#region EVENT DISPATCHERS
		public event DESeventDelegate<DESpluginMidi> OnNullEvent;
		#endregion

		protected void Awake ()
		{
			GetComponent<DESaudio>().OnTrackEvent += OnTrack;
			
			midiList = new List<DESmidiConfig>();

			// Each entry needs at least one note line, because the constructor seeds the minimum
			// and maximum from the first note.
			foreach (string midiNote in midiNotes) 
			{
				midiList.Add( new DESmidiConfig( midiNote, normRange ) );
			}
			base.Awake();
		}

		public float GetLength ()
		{
			return midiLength;
		}

		public int GetNote ()
		{
			return midiValue;
		}

		public float GetNull ()
		{
			return midiNull;
		}

		public int GetIndex ()
		{
            // Returns -1 before any note, since lastDispatched is then null and not in the list.
            return midiCurrent.midiList.IndexOf( midiCurrent.lastDispatched );
		}

		/// <summary>
		/// Seconds from the start of the current note to the start of the next; after the last note
		/// it wraps past the clip's end to the first note's start. Before any note it is the first
		/// note's start.
		/// </summary>
		public float GetNext ()
		{
			int currIndex = GetIndex();
			if( currIndex < midiCurrent.midiList.Count-1 )
				return midiCurrent.midiList[currIndex+1].Item2-(currIndex < 0 ? 0f : midiCurrent.lastDispatched.Item2);
			else
				return audioSource.clip.length-midiCurrent.lastDispatched.Item2+midiCurrent.midiList[0].Item2;
		}

		public void SetMidi (string paramNotes, int trackID = 0)
		{
			// With no entries a single slot is created, so only trackID 0 fits in that case.
			if( midiNotes == null || midiNotes.Length == 0 )
				midiNotes = new string[1];
			midiNotes[trackID] = paramNotes;
			// Every entry is parsed again, so every track's last-note and gap state starts fresh.
			midiList = new List<DESmidiConfig>();
			foreach (string midiNote in midiNotes) 
			{
				midiList.Add( new DESmidiConfig( midiNote, normRange ) );
			}
			// Selects the track at once, without waiting for a track event.
			midiCurrent = midiList[trackID];
		}

		#region INTERACTION HANDLERS
		private void OnTrack (DESevent<DESaudio> eventObject)
		{
			int track = eventObject.target.GetTrack();
			// An out-of-range track keeps the current config.
			if( track >= 0 && track < midiList.Count )
				midiCurrent = midiList[track];
		}
		#endregion

		#region AUDIO ANALYSIS
		/// <summary>
		/// Item1 is the note, Item2 the start and Item3 the end in seconds, and Item4 the rank when
		/// normRange is set (0 otherwise).
		/// </summary>
		class DESmidiConfig
		{
			public int normMinimum;
			public int normMaximum;

			public List<DEStuple<int, float, float, float>> midiList;

			/// <summary>
			/// Note last published; Analyze clears it at the start of each run.
			/// </summary>
			public DEStuple<int, float, float, float> lastDispatched;

            /// <summary>
            /// Set once the gap after lastDispatched is reported, so OnNullEvent fires once per
            /// gap.
            /// </summary>
            public bool nullDispatched;

			public DESmidiConfig (string midiData, bool normRange)
			{
				midiList = new List<DEStuple<int, float, float, float>>();

				// Lines split on '\n' and blank lines are skipped; "60\t1.5\t2.0" is note 60 from
				// 1.5 s to 2.0 s. Times use the invariant culture, so the decimal separator is a
				// dot.
				string[] midiParams = midiData.Split('\n');
				foreach (string midiParam in midiParams) 
				{
					if( midiParam != string.Empty )
					{
						string[] pitchItem = midiParam.Split('\t');
						midiList.Add( new DEStuple<int,float, float, float>( int.Parse(pitchItem[0]), float.Parse(pitchItem[1], global::System.Globalization.CultureInfo.InvariantCulture), float.Parse(pitchItem[2], global::System.Globalization.CultureInfo.InvariantCulture), 0f ) );
					}
				}

				this.normMinimum = this.midiList[0].Item1;
				this.normMaximum = this.midiList[0].Item1;

				List<int> midiRange = new List<int>();
				foreach (DEStuple<int, float, float, float> midiItem in this.midiList) 
				{
					// Collects the distinct notes for ranking.
					if( midiRange.IndexOf( midiItem.Item1 ) == -1 )
						midiRange.Add( midiItem.Item1 );

					if( midiItem.Item1 < this.normMinimum )
						this.normMinimum = midiItem.Item1;
					if( midiItem.Item1 > this.normMaximum )
						this.normMaximum = midiItem.Item1;
				}

				// Ranks distinct notes evenly from 0 to 1, e.g. notes 60, 64, 67 map to 0, 0.5 and
				// 1, rounded to three places. A single distinct note ranks 0.
				if( normRange )
				{
					midiRange.Sort(delegate(int x, int y)
				    {
				        return x.CompareTo(y);
				    });

					// Iterates a copy because entries are replaced in place.
					foreach (DEStuple<int, float, float, float> midiItem in this.midiList.ToArray()) 
					{
	                    int index = midiRange.IndexOf( midiItem.Item1 );
										
						midiList[this.midiList.IndexOf( midiItem )] = 
							new DEStuple<int, float, float, float>
							(
								midiItem.Item1,
								midiItem.Item2,
								midiItem.Item3,
								Mathf.Round( 1000f*index/Mathf.Max(1, midiRange.Count-1) ) / 1000f
							);
					}
				}
			}

			public override string ToString ()
			{
				return base.ToString()
					+ ", min: " + normMinimum
					+ ", max: " + normMaximum
					+ ", count: " + midiList.Count;
			}
		}

		protected override IEnumerator Analyze ()
        {
			// Clearing the last note makes the first note of a new run publish again.
			if( this.midiCurrent != null )
				this.midiCurrent.lastDispatched = null;

			while (this.audioSource.isPlaying) 
			{
				bool foundNote = false;
				float audioTime = this.audioSource.time + this.timeShift;
				if( audioTime < 0 ) audioTime = 0f;

				if( this.midiCurrent != null )
				foreach (DEStuple<int, float, float, float> midiItem in this.midiCurrent.midiList)
				{
					// A note matches strictly between its start and end; a note starting at 0 also
					// matches at time 0 exactly. The break makes the first match in list order
					// win.
					if( (midiItem.Item2 == 0 && audioTime == 0) || (midiItem.Item2 < audioTime && audioTime < midiItem.Item3) )
					{
						// Publishes only on entering a different note; staying inside one note
						// repeats nothing.
						if( this.midiCurrent.lastDispatched != midiItem)
						{
							this.midiCurrent.lastDispatched = midiItem;
							this.midiCurrent.nullDispatched = false;

							this.midiValue = midiItem.Item1;
							
                            float pluginTemp = DESmath.Relative( this.midiCurrent.normMinimum, this.midiCurrent.normMaximum, midiItem.Item1 );
							
                            this.midiLength = midiItem.Item3-midiItem.Item2;
							// The force makes two consecutive notes with the same pitch still
							// publish.
							this.SetForce();
							this.SetValue( this.normRange ? midiItem.Item4 : pluginTemp );
						}
						foundNote = true;
						break;
					}
				}
				// The gap is reported once, on the first frame with no matching note.
				if( foundNote == false && this.midiCurrent != null && this.midiCurrent.nullDispatched == false )
				{
					if( this.midiCurrent.lastDispatched == this.midiCurrent.midiList[this.midiCurrent.midiList.Count-1] )
					{
						// After the last note the gap wraps to the first note: for a 10 s clip, a
						// last note ending at 9 s and a first starting at 0.5 s give 1.5 s.
						this.midiNull = this.audioSource.clip.length-this.midiCurrent.lastDispatched.Item3+this.midiCurrent.midiList[0].Item2;
					}
					else
					{
						// Before the first note the gap runs from the clip's start.
						this.midiNull = this.midiCurrent.midiList[0].Item2;
						for (int i = 1; i < this.midiCurrent.midiList.Count; i++) 
						{
							if( this.midiCurrent.midiList[i-1] == this.midiCurrent.lastDispatched )
							{
								// Gap from this note's end to the next one's start, e.g. 2.0 s and
								// 2.5 s give 0.5 s.
								this.midiNull = this.midiCurrent.midiList[i].Item2-this.midiCurrent.lastDispatched.Item3;
								break;
							}
						}
					}
					
					this.midiCurrent.nullDispatched = true;
					
					if( this.OnNullEvent != null )
						this.OnNullEvent( new DESevent<DESpluginMidi>( DESpluginMidiEvents.OnNull, this ) );
				}

			    yield return null;
			}
		}
		#endregion
	}
}
