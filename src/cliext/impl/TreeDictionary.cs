/*
 * Presents the ordered tree held by TreeBase as an IDictionary<ProfileKey, int>. Key-based members
 * hand off to the base's insert_node, erase, count and find, so lookups follow the tree's key
 * order, while the pair-based Contains and Remove walk the nodes one at a time. A walk starts at
 * _Myhead._Left and follows next_node until it comes back to _Myhead, which acts as the end
 * marker; CopyTo goes the other way with prev_node from _Myhead. Both indexer accessors reach
 * their node through insert_node.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualC.StlClr;

namespace cliext.impl
{
    internal class TreeDictionary : TreeBase, IDictionary<ProfileKey, int>
    {	// std::map
        public TreeDictionary(TreeDictionary _Right)
            : base(_Right)
        {	// construct by copying _Right
        }

        public TreeDictionary()
        {	// construct empty wrapper
        }

        /// <summary>
        /// The getter calls insert_node, not find, so reading and writing a key share one path and
        /// both use the node that insert_node hands back in _Pr.first; the pair is built from the
        /// key alone.
        /// </summary>
        public virtual int this[ProfileKey _Key]
        {
            get
            {	// return element using key
                GenericPair<TreeNode, bool> _Pr = null;
                insert_node(ref _Pr, new GenericPair<ProfileKey, int>(_Key));
                return _Pr.first._Value.second;
            }

            set
            {	// set element using key
                GenericPair<TreeNode, bool> _Pr = null;
                insert_node(ref _Pr, new GenericPair<ProfileKey, int>(_Key));
                _Pr.first._Value.second = value;
            }
        }

        int ICollection<KeyValuePair<ProfileKey, int>>.Count
        {	// get size
            get
            {
                return (_Mysize);
            }
        }

        bool ICollection<KeyValuePair<ProfileKey, int>>.IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Fills from the back: _Nextnode starts at the _Myhead marker and each prev_node step
        /// yields the next-lower element, written at _Pos + _First. With three elements and _First
        /// = 2, slots 4, 3 and 2 get the last, middle and first entries; an empty tree writes
        /// nothing.
        /// </summary>
        void ICollection<KeyValuePair<ProfileKey, int>>.CopyTo(KeyValuePair<ProfileKey, int>[] _Dest, int _First)
        {	// copy sequence to _Dest, beginning at _First
            TreeNode _Nextnode = _Myhead;
            for (int _Pos = _Mysize - 1; 0 <= _Pos; --_Pos)
            {	// get previous element
                _Nextnode = _Nextnode.prev_node();

                GenericPair<ProfileKey, int> _Val = _Nextnode._Value;
                KeyValuePair<ProfileKey, int> _Newval = new KeyValuePair<ProfileKey, int>(_Val.first, _Val.second);
                _Dest[_Pos + _First] = _Newval;
            }
        }

        IEnumerator<KeyValuePair<ProfileKey, int>> IEnumerable<KeyValuePair<ProfileKey, int>>.GetEnumerator()
        {	// get enumerator
            return (new TreePairEnumerator(_Myhead._Left));
        }

        /// <summary>
        /// _Pr is discarded, so this method tells the caller nothing about whether the key was
        /// already there.
        /// </summary>
        void IDictionary<ProfileKey, int>.Add(ProfileKey _Keyval, int _Mappedval)
        {	// insert {_Keyval, _Mappedval}
            GenericPair<TreeNode, bool> _Pr = null;
            insert_node(ref _Pr, new GenericPair<ProfileKey, int>(_Keyval, _Mappedval));
        }

        void ICollection<KeyValuePair<ProfileKey, int>>.Add(KeyValuePair<ProfileKey, int> _Kvpair)
        {	// insert {_Kvpair.Key, _Kvpair.Value}
            GenericPair<TreeNode, bool> _Pr = null;
            insert_node(ref _Pr, new GenericPair<ProfileKey, int>(_Kvpair.Key, _Kvpair.Value));
        }

        void ICollection<KeyValuePair<ProfileKey, int>>.Clear()
        {	// clear to empty
            clear();
        }

        /// <summary>
        /// Compares the whole pair with Equals against each node in order instead of searching the
        /// tree by key, so the cost grows with the size of the tree.
        /// </summary>
        bool ICollection<KeyValuePair<ProfileKey, int>>.Contains(KeyValuePair<ProfileKey, int> _Kvpair)
        {	// test if key-value pair is in container
            GenericPair<ProfileKey, int> _Val = new GenericPair<ProfileKey, int>(_Kvpair.Key, _Kvpair.Value);
            TreeNode _Wherenode = _Myhead;
            for (TreeNode _Curnode = _Wherenode._Left;
                _Curnode != _Wherenode; _Curnode = _Curnode.next_node())
                if (_Val.Equals(_Curnode._Value))
                    return (true);
            return (false);
        }

        /// <summary>
        /// erase returns how many elements it removed; a nonzero count means the key was present.
        /// </summary>
        bool IDictionary<ProfileKey, int>.Remove(ProfileKey _Keyval)
        {	// erase and discard element that matches _Keyval
            return (erase(_Keyval) != 0);
        }

        /// <summary>
        /// Key and value are each matched with Equals rather than the tree's comparator, and only
        /// the first matching node is erased; returning right after erase_node keeps the loop from
        /// calling next_node on a removed node.
        /// </summary>
        bool ICollection<KeyValuePair<ProfileKey, int>>.Remove(KeyValuePair<ProfileKey, int> _Kvpair)
        {	// erase and discard key-value pair
            TreeNode _Wherenode = _Myhead;
            for (TreeNode _Curnode = _Wherenode._Left;
                _Curnode != _Wherenode; _Curnode = _Curnode.next_node())
                if (_Kvpair.Key.Equals(_Curnode._Value.first)
                    && _Kvpair.Value.Equals(_Curnode._Value.second))
                {	// found a match, delete it
                    erase_node(_Curnode);
                    return (true);
                }
            return (false);
        }

        /// <summary>
        /// Builds a new List on every call by walking from begin to end, so the keys come in tree
        /// order and later changes to the map do not show in it.
        /// </summary>
        ICollection<ProfileKey> IDictionary<ProfileKey, int>.Keys
        {
            get
            {	// return collection of keys
                List<ProfileKey> _Keys = new List<ProfileKey>();
                TreeIterator _End = end();
                for (TreeIterator _Where = begin(); _Where.op_Inequality(ref _End); _Where = TreeIterator.op_Increment(ref _Where))
                    _Keys.Add(_Where.get_ref().first);
                return (_Keys);
            }
        }

        /// <summary>
        /// Same walk as Keys, collecting the mapped values in key order.
        /// </summary>
        ICollection<int> IDictionary<ProfileKey, int>.Values
        {
            get
            {	// return collection of values
                List<int> _Vals = new List<int>();
                TreeIterator _End = end();
                for (TreeIterator _Where = begin(); _Where.op_Inequality(ref _End); _Where = TreeIterator.op_Increment(ref _Where))
                    _Vals.Add(_Where.get_ref().second);
                return (_Vals);
            }
        }

        bool IDictionary<ProfileKey, int>.ContainsKey(ProfileKey _Keyval)
        {	// test if key _Keyval is in container
            return (count(_Keyval) != 0);
        }

        /// <summary>
        /// When find returns end, the key is absent, and _Mappedval is set to 0 because an out
        /// parameter must be assigned.
        /// </summary>
        bool IDictionary<ProfileKey, int>.TryGetValue(ProfileKey _Keyval, out int _Mappedval)
        {	// find mapped value for key _Keyval, if any
            TreeIterator _Where = find(_Keyval);
            TreeIterator _End = end();
            if (_Where.equal_to(ref _End))
            {
                _Mappedval = 0;
                return (false);
            }
            else
            {	// found a match
                _Mappedval = _Where.get_ref().second;
                return (true);
            }
        }
    }
}
