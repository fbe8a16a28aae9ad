/*
 * Static helper for the DEStuple classes. The Create overloads let the compiler infer the item
 * types from the arguments. The Unpack extensions copy a tuple's items into out variables in item
 * order.
 */
namespace landaRia.Utilities.Base
{
	/// <summary>
	/// Provides a helper class for instantiating Tuples
	/// </summary>
	public static class DEStuple
	{
		public static DEStuple<T1, T2> Create<T1, T2>(T1 item1, T2 second)
		{
			return new DEStuple<T1, T2>(item1, second);
		}

		public static DEStuple<T1, T2, T3> Create<T1, T2, T3>(T1 item1, T2 second, T3 third)
		{
			return new DEStuple<T1, T2, T3>(item1, second, third);
		}

		public static DEStuple<T1, T2, T3, T4> Create<T1, T2, T3, T4>(T1 item1, T2 second, T3 third, T4 fourth)
		{
			return new DEStuple<T1, T2, T3, T4>(item1, second, third, fourth);
		}

        /// <summary>
        /// Item1 goes to ref1 and Item2 to ref2, so a caller can write tuple.Unpack(out a, out b)
        /// instead of reading each property.
        /// </summary>
        public static void Unpack<T1, T2>(this DEStuple<T1, T2> tuple, out T1 ref1, out T2 ref2)
        {
            ref1 = tuple.Item1;
            ref2 = tuple.Item2;
        }

        public static void Unpack<T1, T2, T3>(this DEStuple<T1, T2, T3> tuple, out T1 ref1, out T2 ref2, out T3 ref3)
        {
            ref1 = tuple.Item1;
            ref2 = tuple.Item2;
            ref3 = tuple.Item3;
        }

        public static void Unpack<T1, T2, T3, T4>(this DEStuple<T1, T2, T3, T4> tuple, out T1 ref1, out T2 ref2, out T3 ref3, out T4 ref4)
        {
            ref1 = tuple.Item1;
            ref2 = tuple.Item2;
            ref3 = tuple.Item3;
            ref4 = tuple.Item4;
        }
	}
}
