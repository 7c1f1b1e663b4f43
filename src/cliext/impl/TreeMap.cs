using Microsoft.VisualC.StlClr;

namespace cliext.impl
{
    internal class TreeMap : TreePairSet
    {	// wrap std::map<key-handle, int>
        /// <summary>
        /// Map over ProfileKey that wraps each key in a new ProfileKey before inserting it.
        /// </summary>
        public TreeMap(TreeMap _Right)
            : base(_Right)
        {	// construct by copying _Right
        }

        public TreeMap()
        {	// construct empty wrapper
        }

        public new int this[ProfileKey _Key]
        {	// get element at _Key
            get
            {	// get element at _Key
                GenericPair<TreeNode, bool> _Pr = null;
                // A new ProfileKey is made from _Key so the stored key is a separate object from
                // the caller's, although it refers to the same profile.
                insert_node(ref _Pr, new GenericPair<ProfileKey, int>(new ProfileKey(_Key)));
                return _Pr.first._Value.second;
            }

            set
            {	// set element at _Key
                GenericPair<TreeNode, bool> _Pr = null;
                insert_node(ref _Pr, new GenericPair<ProfileKey, int>(new ProfileKey(_Key)));
                _Pr.first._Value.second = value;
            }
        }

        public TreeIterator FindNode(ProfileKey _Keyval)
        {	// find element matching _Keyval
            // Returns end() when nothing matches, so compare the result with end() before using
            // it.
            return base.find(_Keyval);
        }
    }
}
