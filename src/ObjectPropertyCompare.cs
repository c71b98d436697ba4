/*
 * Comparer that orders objects by the value of one named property, read by reflection from each
 * object's runtime type, in a given ListSortDirection. Compare does all the ordering work. Equals
 * and GetHashCode use the objects' own equality and ignore the property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

namespace Revit.Archive
{
    public class ObjectPropertyCompare<T> : IComparer<T>
    {
        /// <summary>
        /// Only its Name is used, to look the property up by reflection on each item.
        /// </summary>
        private PropertyDescriptor property;
        private ListSortDirection direction;

        public ObjectPropertyCompare(PropertyDescriptor property, ListSortDirection direction)
        {
            this.property = property;
            this.direction = direction;
        }

        /// <summary>
        /// Null items and null property values return before direction is applied, so they sort
        /// first even when descending; two nulls compare equal. Non-comparable values fall back to string order. Any
        /// exception, such as a missing property or a CompareTo type mismatch, makes the pair
        /// compare equal.
        /// </summary>
        public int Compare(T x, T y)
        {
            try
            {
                if (x == null)
                {
                    return y == null ? 0 : -1;
                }

                if (y == null)
                {
                    return 1;
                }

                // The property is found by name on each item's runtime type. Items of different
                // types compare as long as each has a property of that name; a missing one throws
                // and falls into the catch.
                Object valueX = x.GetType().GetProperty(this.property.Name).GetValue(x, null);
                Object valueY = y.GetType().GetProperty(this.property.Name).GetValue(y, null);

                if (valueX == null || valueX is Nullable)
                {
                    return (valueY == null || valueY is Nullable) ? 0 : -1;
                }

                if (valueY == null || valueY is Nullable)
                {
                    return 1;
                }

                int rvalue = 0;
                // CompareTo receives valueY as object, so both values normally need the same type.
                // An int against a long, for example, throws and the pair compares equal.
                if (valueX is IComparable)
                {
                    rvalue = ((IComparable)valueX).CompareTo(valueY);
                }

                else if (valueX.Equals(valueY))
                {
                    rvalue = 0;
                }

                else
                {
                    // Reached only for values that are neither IComparable nor Equal. Their
                    // ToString text is compared with the culture-sensitive string CompareTo.
                    rvalue = valueX.ToString().CompareTo(valueY.ToString());
                }

                if (this.direction == ListSortDirection.Ascending)
                {
                    return rvalue;
                }
                else
                {
                    // Example: values 3 and 7 give a negative rvalue, and descending multiplies it
                    // by -1 so 7 sorts before 3.
                    return rvalue * -1;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Equality here is the items' own Equals, not the sort property. Two nulls are equal, and
        /// a null never equals a non-null.
        /// </summary>
        public bool Equals(T xWord, T yWord)
        {
            if (xWord == null || yWord == null)
                return (object)xWord == (object)yWord;
            return xWord.Equals(yWord);
        }

        /// <summary>
        /// Null hashes to 0, which agrees with Equals treating two nulls as equal.
        /// </summary>
        public int GetHashCode(T obj)
        {
            if (obj == null)
                return 0;
            return obj.GetHashCode();
        }
    }
}
