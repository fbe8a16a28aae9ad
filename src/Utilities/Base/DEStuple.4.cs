using System;

namespace landaRia.Utilities.Base
{
    /// <summary>
    /// Represents a Tuple, which is a data structure that has a specific number and sequence of elements
    /// </summary>
    public sealed class DEStuple<T1, T2, T3, T4>
    {
        /// <summary>
        /// Initializes a new instance of the Tuple class
        /// </summary>
        public DEStuple(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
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

        private readonly T3 item3;
        /// <summary>
        /// Gets the value of the current DEStuple object's third component
        /// </summary>
        public T3 Item3 { get { return item3; } }

        private readonly T4 item4;
        /// <summary>
        /// Gets the value of the current DEStuple object's fourth component
        /// </summary>
        public T4 Item4 { get { return item4; } }

        /// <summary>
        /// Exact type match is needed; subclasses cannot exist as the class is sealed.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null || o.GetType() != typeof(DEStuple<T1, T2, T3, T4>))
                return false;

            var other = (DEStuple<T1, T2, T3, T4>)o;
            return this == other;
        }

        /// <summary>
        /// Executes an "un-packer" delegate against the tuple item values
        /// </summary>
        public void Unpack(Action<T1, T2, T3, T4> unpackerDelegate)
        {
            unpackerDelegate(Item1, Item2, Item3, Item4);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = 17;
                hashCode = hashCode * 23 + ((object)item1 == null ? 0 : item1.GetHashCode());
                hashCode = hashCode * 23 + ((object)item2 == null ? 0 : item2.GetHashCode());
                hashCode = hashCode * 23 + ((object)item3 == null ? 0 : item3.GetHashCode());
                hashCode = hashCode * 23 + ((object)item4 == null ? 0 : item4.GetHashCode());
                return hashCode;
            }
        }

        public override string ToString()
        {
            // The items are boxed into an array to pass all four to Format.
            return string.Format("DEStuple ({0}, {1}, {2}, {3})", new object[] { this.Item1, this.Item2, this.Item3, this.Item4 });
        }

        /// <summary>
        /// Null tuples compare equal only to null; otherwise all four items must match by
        /// object.Equals.
        /// </summary>
        public static bool operator ==(DEStuple<T1, T2, T3, T4> a, DEStuple<T1, T2, T3, T4> b)
        {
            if (ReferenceEquals(a, null))
                return ReferenceEquals(b, null);

            if (ReferenceEquals(b, null))
                return ReferenceEquals(a, null);

            if (a.item1 == null && b.item1 != null)
                return false;

            if (a.item2 == null && b.item2 != null)
                return false;

            if (a.item3 == null && b.item3 != null)
                return false;

            if (a.item4 == null && b.item4 != null)
                return false;

            return object.Equals(a.item1, b.item1) && object.Equals(a.item2, b.item2) && object.Equals(a.item3, b.item3) && object.Equals(a.item4, b.item4);
        }

        public static bool operator !=(DEStuple<T1, T2, T3, T4> a, DEStuple<T1, T2, T3, T4> b)
        {
            return !(a == b);
        }
    }
}
