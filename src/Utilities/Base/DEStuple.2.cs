using System;

namespace landaRia.Utilities.Base
{
    /// <summary>
    /// Represents a Tuple, which is a data structure that has a specific number and sequence of elements
    /// </summary>
    public sealed class DEStuple<T1, T2>
    {
        /// <summary>
        /// Initializes a new instance of the Tuple class
        /// </summary>
        public DEStuple(T1 item1, T2 item2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        private readonly T1 item1;
        /// <summary>
        /// Gets the value of the current DEStuple object's first component
        /// </summary>
        public T1 Item1 { get { return item1; } }

        private readonly T2 item2;
        /// <summary>
        /// Gets the value of the current DEStuple object's second component
        /// </summary>
        public T2 Item2 { get { return item2; } }

        /// <summary>
        /// Goes through operator ==, so this is value equality of both items, not reference
        /// equality.
        /// </summary>
        public bool Equals(DEStuple<T1, T2> other)
        {
            return this == other;
        }

        public override bool Equals(object o)
        {
            // A null or differently typed object is never equal.
            if (!(o is DEStuple<T1, T2>))
                return false;

            var other = (DEStuple<T1, T2>)o;
            return this == other;
        }

        /// <summary>
        /// Executes an "un-packer" delegate against the tuple item values
        /// </summary>
        public void Unpack(Action<T1, T2> unpackerDelegate)
        {
            unpackerDelegate(Item1, Item2);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Common 17/23 hash combine; null items add 0, and unchecked lets overflow wrap
                // instead of throwing.
                int result = 17;
                result = result * 23 + ((object)this.item1 == null ? 0 : this.item1.GetHashCode());
                result = result * 23 + ((object)this.item2 == null ? 0 : this.item2.GetHashCode());
                return result;
            }
        }

        public override string ToString()
        {
            return string.Format("DEStuple({0}, {1})", this.Item1, this.Item2);
        }

        public static bool operator ==(DEStuple<T1, T2> a, DEStuple<T1, T2> b)
        {
            // Two null tuples are equal; a null and a non-null one are not.
            if (ReferenceEquals(a, null))
                return ReferenceEquals(b, null);

            if (ReferenceEquals(b, null))
                return ReferenceEquals(a, null);

            // Catches a null item on the left before object.Equals compares the items.
            if (a.item1 == null && b.item1 != null)
                return false;

            if (a.item2 == null && b.item2 != null)
                return false;

            // object.Equals handles nulls and calls the item's own Equals.
            return object.Equals(a.item1, b.item1) && object.Equals(a.item2, b.item2);
        }

        public static bool operator !=(DEStuple<T1, T2> a, DEStuple<T1, T2> b)
        {
            return !(a == b);
        }
    }
}
