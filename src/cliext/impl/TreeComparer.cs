using Microsoft.VisualC.StlClr;

namespace cliext.impl
{
    internal class TreeComparer
    {	// function object for std::less<key>
        internal BinaryDelegate<SortKey, SortKey, bool> comp;
        internal bool _Multi;

        public TreeComparer(BinaryDelegate<SortKey, SortKey, bool> _Pred)
        {	// construct from predicate
            comp = _Pred;
            _Multi = false;
        }

        public TreeComparer()
        {
            // With no predicate given, the order comes from Module1.dbr.
            comp = new BinaryDelegate<SortKey, SortKey, bool>(Module1.dbr);
            _Multi = false;
        }

        public BinaryDelegate<SortKey, SortKey, bool> key_comp()
        {
            return comp;
        }

        public BinaryDelegate<GenericPair<SortKey, int>, GenericPair<SortKey, int>, bool> value_comp()
        {	// return comparator for whole values
            // Makes a new delegate on each call that compares pairs by their first element only.
            return new BinaryDelegate<GenericPair<SortKey, int>, GenericPair<SortKey, int>, bool>(_Value_compare);
        }

        public static SortKey get_key(ref GenericPair<SortKey, int> _Val)
        {	// extract key from pair
            return (_Val.first);
        }

        public static void unmake_value(ref GenericPair<SortKey, int> _Val)
        {	// release the key of _Val
            // Passes the key by reference so KeyHelper can release it in place inside the pair.
            KeyHelper.unmake_value(ref _Val.first);
        }

        internal bool _Value_compare(GenericPair<SortKey, int> _Left, GenericPair<SortKey, int> _Right)
        {	// apply comparator to first
            return (comp(_Left.first, _Right.first));
        }
    }
}
