using Microsoft.VisualC.StlClr;

namespace cliext.impl
{
    internal abstract class ProfileMapTraits : MapTree<ProfileKey, int>
    {	// function object for std::less<key>
        internal BinaryDelegate<ProfileKey, ProfileKey, bool> comp;
        internal bool _Multi;

        public ProfileMapTraits(BinaryDelegate<ProfileKey, ProfileKey, bool> _Pred)
        {	// construct from predicate
            comp = _Pred;
            _Multi = false;
        }

        public ProfileMapTraits()
        {
            // With no predicate given, the order comes from Module1.LessThanProfileKey.
            comp = new BinaryDelegate<ProfileKey, ProfileKey, bool>(Module1.LessThanProfileKey);
            _Multi = false;
        }

        public BinaryDelegate<ProfileKey, ProfileKey, bool> key_comp()
        {
            return comp;
        }

        public BinaryDelegate<GenericPair<ProfileKey, int>, GenericPair<ProfileKey, int>, bool> value_comp()
        {	// return comparator for whole values
            // Makes a new delegate on each call that compares pairs by their first element only.
            return new BinaryDelegate<GenericPair<ProfileKey, int>, GenericPair<ProfileKey, int>, bool>(_Value_compare);
        }

        public static ProfileKey get_key(ref GenericPair<ProfileKey, int> _Val)
        {	// extract key from pair
            return (_Val.first);
        }

        public static void unmake_value(ref GenericPair<ProfileKey, int> _Val)
        {	// release the key of _Val
            // Passes the key by reference so KeyHelper can release it in place inside the pair.
            KeyHelper.unmake_value(ref _Val.first);
        }

        internal bool _Value_compare(GenericPair<ProfileKey, int> _Left, GenericPair<ProfileKey, int> _Right)
        {	// apply comparator to first
            return (comp(_Left.first, _Right.first));
        }
    }
}
