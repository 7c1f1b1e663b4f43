/*
 * A BindingList whose sort support is controlled by a shared ValueRef<bool> flag read at each
 * query. When the flag is true, a sort request reorders the items in place through
 * PropertySorter.DoSort. The list always reports that it is unsorted, ascending and without a sort
 * property. The flag is not serialized, so after deserialization it must be supplied again through
 * SetAllowSortRef before sorting is queried.
 */
using System;
using System.ComponentModel;

namespace Bradeto
{
    [Serializable]
    class SortableBindingList<T> : BindingList<T>, ISortAllowable
    {
        /// <summary>
        /// It is held by reference, so changing Value on the shared object switches sorting for
        /// every list holding it.
        /// </summary>
        [NonSerialized]
        public ValueRef<bool> AllowSort;
        protected override bool SupportsSortingCore
        {
            get
            {
                return AllowSort.Value;
            }
        }

        protected override bool IsSortedCore
        {
            get
            {
                return false;
            }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return ListSortDirection.Ascending;
            }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return null;
            }
        }



        public SortableBindingList(ValueRef<bool> AllowBradeto)
        {
            AllowSort = AllowBradeto;
            // Mono's grid adds items more than once when its new-row line is entered, so the grid
            // is offered none; rows are added through BradetoDbBase.AddRows.
            AllowNew = false;
        }

        public virtual void SetAllowSortRef(ValueRef<bool> AllowBradeto)
        {
            AllowSort = AllowBradeto;
        }

        protected override void ApplySortCore(PropertyDescriptor Prop,
                                        ListSortDirection eDir)
        {
            // The flag is checked again here, so a sort request made after the flag was turned off
            // does nothing.
            if (AllowSort.Value)
            {
                PropertySorter.DoSort(this, Prop);
            }
        }

        /// <summary>
        /// Removing a sort leaves the items in the order the last sort gave them.
        /// </summary>
        protected override void RemoveSortCore()
        {

        }

    }
}
