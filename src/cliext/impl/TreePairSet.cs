/*
 * Adds a second collection view on the same tree, this time over GenericPair<ProfileKey, int>
 * itself, alongside the KeyValuePair view inherited from TreeDictionary. Its explicit members
 * follow the same patterns: the size comes from _Mysize, walks run from _Myhead._Left around to
 * _Myhead, and inserts go through insert_node. TreeMap builds on this class.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualC.StlClr;

namespace cliext.impl
{
    [System.Reflection.DefaultMember("Item")]
    internal class TreePairSet : TreeDictionary, ICollection<GenericPair<ProfileKey, int>>, IEnumerable<GenericPair<ProfileKey, int>>
    {	// std::map seen as a collection of pairs
        public TreePairSet(TreePairSet _Right)
            : base(_Right)
        {	// construct by copying _Right
        }

        public TreePairSet()
        {	// construct empty wrapper
        }

        int ICollection<GenericPair<ProfileKey, int>>.Count
        {	// get size
            get
            {
                return (_Mysize);
            }
        }

        bool ICollection<GenericPair<ProfileKey, int>>.IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Uses the same backward fill as TreeDictionary.CopyTo, but stores each node's _Value as
        /// it is, with no KeyValuePair built. With two elements and _First = 0, index 1 gets the
        /// last pair, then index 0 the first.
        /// </summary>
        void ICollection<GenericPair<ProfileKey, int>>.CopyTo(GenericPair<ProfileKey, int>[] _Dest, int _First)
        {	// copy sequence to _Dest, beginning at _First
            TreeNode _Nextnode = _Myhead;
            for (int _Pos = _Mysize - 1; 0 <= _Pos; --_Pos)
            {	// get previous element
                _Nextnode = _Nextnode.prev_node();

                GenericPair<ProfileKey, int> _Val = _Nextnode._Value;
                _Dest[_Pos + _First] = _Val;
            }
        }

        IEnumerator<GenericPair<ProfileKey, int>> IEnumerable<GenericPair<ProfileKey, int>>.GetEnumerator()
        {	// get enumerator
            return (new TreeEnumerator<ProfileKey, GenericPair<ProfileKey, int>>(_Myhead._Left));
        }

        /// <summary>
        /// The pair is passed straight to insert_node, and the result in _Pr is never read.
        /// </summary>
        void ICollection<GenericPair<ProfileKey, int>>.Add(GenericPair<ProfileKey, int> _Val)
        {	// insert _Val
            GenericPair<TreeNode, bool> _Pr = null;
            insert_node(ref _Pr, _Val);
        }

        void ICollection<GenericPair<ProfileKey, int>>.Clear()
        {	// clear to empty
            clear();
        }

        bool ICollection<GenericPair<ProfileKey, int>>.Contains(GenericPair<ProfileKey, int> _Val)
        {	// test if key-value pair is in container
            TreeNode _Wherenode = _Myhead;
            for (TreeNode _Curnode = _Wherenode._Left;
                _Curnode != _Wherenode; _Curnode = _Curnode.next_node())
                if (_Val.Equals(_Curnode._Value))
                    return (true);
            return (false);
        }

        /// <summary>
        /// Matches key and value separately with Equals and erases only the first hit, returning at
        /// once so the loop never steps on from an erased node.
        /// </summary>
        bool ICollection<GenericPair<ProfileKey, int>>.Remove(GenericPair<ProfileKey, int> _Val)
        {	// erase and discard key-value pair
            TreeNode _Wherenode = _Myhead;
            for (TreeNode _Curnode = _Wherenode._Left;
                _Curnode != _Wherenode; _Curnode = _Curnode.next_node())
                if (_Val.first.Equals(_Curnode._Value.first)
                    && _Val.second.Equals(_Curnode._Value.second))
                {	// found a match, delete it
                    erase_node(_Curnode);
                    return (true);
                }
            return (false);
        }
    }
}
