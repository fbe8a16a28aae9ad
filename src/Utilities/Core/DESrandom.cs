using System.Collections.Generic;

namespace landaRia.Utilities.Core
{
	/// <summary>
	/// Shuffles a list in place (Fisher-Yates) and returns it.
	/// </summary>
	public static class DESrandom
	{
		public static List<T> List<T>(List<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				T item = list[i];
				list[i] = list[j];
				list[j] = item;
			}
			return list;
		}

		/// <summary>
		/// Shuffles the list; avoidFirst does not end up at index 0 when the list has more than one
		/// item, so a refilled random bag never repeats the last pick.
		/// </summary>
		public static List<T> List<T>(List<T> list, T avoidFirst)
		{
			List(list);
			if (list.Count > 1 && EqualityComparer<T>.Default.Equals(list[0], avoidFirst))
			{
				int j = UnityEngine.Random.Range(1, list.Count);
				T item = list[0];
				list[0] = list[j];
				list[j] = item;
			}
			return list;
		}
	}
}
