using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Revit.Archive
{
    /// <summary>
    /// Binding list that a DataGridView can sort by clicking a column header.
    /// </summary>
    public class BindingCollection<T> : BindingList<T>
    {
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return isSorted; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return sortDirection; }
        }

        /// <summary>
        /// Sorts the items in place by the property and raises a Reset.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            // OrderBy is a stable sort and stays in bounds even though the comparer puts a null
            // first on both sides of a pair.
            List<T> sorted = this.Items.OrderBy(item => item, new ObjectPropertyCompare<T>(property, direction)).ToList();
            this.Items.Clear();
            foreach (T item in sorted)
            {
                this.Items.Add(item);
            }
            sortProperty = property;
            sortDirection = direction;
            isSorted = true;
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
            sortDirection = ListSortDirection.Ascending;
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
    }
}
