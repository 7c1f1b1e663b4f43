namespace Bradeto
{
    // Represents a class for which sorting may or may not be allowed, we can pass it a reference to a value that indicates 
    // whether such is allowed in a given instance.
    interface ISortAllowable {
        /// <summary>
        /// A reference is held instead of a bool, so later changes to the value take effect.
        /// </summary>
        void SetAllowSortRef(ValueRef<bool> r);
    }

}
