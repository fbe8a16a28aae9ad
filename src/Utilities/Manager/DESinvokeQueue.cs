/*
 * Keeps an ordered list of DESinvokeConfig entries, along with a current index, repeat value and
 * count that callers set and read. The class never advances these values itself. All three start
 * at -1, and GetCurrent returns null while the index is -1 or past the end of the list.
 */
using System;
using System.Collections.Generic;

namespace landaRia.Utilities.Manager
{
	public class DESinvokeQueue
	{
		private List<DESinvokeConfig> queueList = new List<DESinvokeConfig>();
		private int queueIndex = -1;
		private int queueRepeat = -1;
		private int queueCount = -1;
		
		public DESinvokeQueue()
		{
		}

		public void SetItem(DESinvokeConfig paramConfig)
		{
			queueList.Add(paramConfig);
		}

		public DESinvokeConfig GetLast()
		{
			return queueList.Count > 0 ? queueList[queueList.Count-1] : null;
		}

		public DESinvokeConfig GetCurrent()
		{
			return queueIndex > -1 && queueIndex < queueList.Count ? queueList[queueIndex] : null;
		}

		public int GetTotal()
		{
			return queueList.Count;
		}

		public int GetIndex()
		{
			return queueIndex;
		}

		public void SetIndex(int paramIndex)
		{
			queueIndex = paramIndex;
		}

		public int GetRepeat()
		{
			return queueRepeat;
		}
		
		public void SetRepeat(int paramRepeat)
		{
			queueRepeat = paramRepeat;
		}

		public int GetCount()
		{
			return queueCount;
		}

		public void SetCount(int paramCount)
		{
			queueCount = paramCount;
		}

		/// <summary>
		/// Returns the first entry whose tag equals the argument, skipping entries without a tag,
		/// and returns null when nothing matches.
		/// </summary>
		public DESinvokeConfig GetConfig(Enum enumValue)
		{
			foreach(DESinvokeConfig item in queueList)
			{
				if(item.value != null && item.value.Equals(enumValue))
				{
					return item;
				}
			}
			return null;
		}

		public override string ToString ()
		{
			Type type = GetType();
			string result = string.Empty;
			foreach(DESinvokeConfig config in queueList)
			{
				result += config.ToString() + ", ";
			}
			// Removes the trailing ", " left by the loop, so an empty list prints as "list: ".
			if(result.Length >= 2)
			{
				result = result.Substring(0, result.Length-2);
			}
			return type + " (list: " + result + ")";
		}
	}
}
