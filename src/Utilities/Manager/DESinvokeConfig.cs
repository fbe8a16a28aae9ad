/*
 * Holds one timing setup: a fixed delay or a random min-max range, plus a repeat count and an
 * optional enum tag. SetDelay and SetRandom each clear the setup first and return the instance for
 * chaining, so calling one discards the other. SetRepeat, SetTime and SetValue change single
 * fields without clearing anything.
 */
using System;

namespace landaRia.Utilities.Manager
{
	public class DESinvokeConfig
	{
		private Enum configValue;
		/// <summary>
		/// A value of -1 in delay, min or max marks that value as unset.
		/// </summary>
		private float configDelay = -1;
		private float configMin = -1;
		private float configMax = -1;
		private int configRepeat;

		public DESinvokeConfig()
		{
		}

		public Enum value
		{
			get{ return configValue; }
		}

		public float delay
		{
			get{ return configDelay; }
		}

		public float min
		{
			get{ return configMin; }
		}

		public float max
		{
			get{ return configMax; }
		}

		public int repeat
		{
			get{ return configRepeat; }
		}

		public DESinvokeConfig SetDelay(float paramTime, Enum paramValue=null)
		{
			SetReset();
			// A negative time leaves the cleared state, with delay -1 and repeat 0; SetDelay(2)
			// gives delay 2, repeat 1, and min and max -1.
			if(paramTime >= 0)
			{
				configDelay = paramTime;
				configRepeat = 1;
				if(paramValue != null)
				{
					configValue = paramValue;
				}
			}
			return this;
		}

		public DESinvokeConfig SetRandom(float paramMin, float paramMax, Enum paramValue=null)
		{
			SetReset();
			// Accepted only when 0 <= min < max, as in SetRandom(1, 3); SetRandom(3, 3) or a
			// negative min leaves everything cleared.
			if(paramMin >= 0 && paramMin < paramMax)
			{
				configMin = paramMin;
				configMax = paramMax;
				configRepeat = 1;
				if(paramValue != null)
				{
					configValue = paramValue;
				}
			}
			return this;
		}

		public void SetRepeat(int repeatTime=-1, Enum paramValue=null)
		{
			configRepeat = repeatTime;
			if(paramValue != null)
			{
				configValue = paramValue;
			}
		}

		/// <summary>
		/// The enum tag is not cleared here, so it survives SetDelay and SetRandom calls that pass
		/// no value.
		/// </summary>
		public void SetReset()
		{
			configDelay = -1;
			configMin = -1;
			configMax = -1;
			configRepeat = 0;
		}

		public void SetTime(float paramTime)
		{
			configDelay = paramTime;
		}

		public void SetValue(Enum paramValue)
		{
			configValue = paramValue;
		}

		public override string ToString ()
		{
			return GetType() + " (time: " + configDelay + ", min: " + configMin + ", max: " + configMax + ", repeat: " + configRepeat + ", value: " + (configValue == null ? "null" : ""+configValue) + ")";
		}
	}
}
