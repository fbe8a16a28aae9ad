/*
 * Pairs an enum id with either a single config or a queue, never both. Setting one clears the
 * other, so at most one of the two is non-null.
 */
using System;

namespace landaRia.Utilities.Manager
{
	public class DESinvokeState
	{
		private Enum stateID;
		private DESinvokeConfig stateConfig;
		private DESinvokeQueue stateQueue;
		
		/// <summary>
		/// Config and queue both stay null until one of the setters is called.
		/// </summary>
		public DESinvokeState(Enum paramID)
		{
			stateID = paramID;
		}

		public Enum id
		{
			get{ return stateID; }
		}

		public DESinvokeConfig config
		{
			get{ return stateConfig; }
		}

		public DESinvokeQueue queue
		{
			get{ return stateQueue; }
		}

		public void SetQueue(DESinvokeQueue paramQueue)
		{
			stateQueue = paramQueue;
			stateConfig = null;
		}

		public void SetConfig(DESinvokeConfig paramConfig)
		{
			stateConfig = paramConfig;
			stateQueue = null;
		}

		public override string ToString ()
		{
			return GetType() + " (id: " + (stateID == null ? "null" : ""+stateID) + ", config: " + (stateConfig == null ? "null" : stateConfig.ToString()) + ", queue: " + (stateQueue == null ? "null" : stateQueue.ToString()) + ")";
		}
	}
}
