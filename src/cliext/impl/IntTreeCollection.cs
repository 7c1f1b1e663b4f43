using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext.impl
{
	// generic collection over a tree of int values
	internal class IntTreeCollection : RowCollectionImpl, ICollection<int>, IEnumerable<int>
	{
		public IntTreeCollection(IntTreeCollection _Right)
			: base(_Right)
		{	// construct from other
		}

		public IntTreeCollection()
		{	// construct
		}

		int ICollection<int>.Count
		{	// get number of elements
			get { return _Mysize; }
		}

		bool ICollection<int>.IsReadOnly
		{	// report read-only
			get { return false; }
		}

		/// <summary>
		/// Walks backward from the head so the largest value lands at _Dest[_First + _Mysize - 1]
		/// and the smallest at _Dest[_First]; _Dest needs at least _First + _Mysize slots.
		/// </summary>
		void ICollection<int>.CopyTo(int[] _Dest, int _First)
		{	// copy data from this to argument
			IntTreeNode node = _Myhead;
			for (int index = _Mysize - 1; index >= 0; index--)
			{
				node = node.prev_node();
				_Dest[index + _First] = node._Value;
			}
		}

		/// <summary>
		/// Starts at _Myhead._Left, so the head's left link is taken as the smallest node.
		/// </summary>
		IEnumerator<int> IEnumerable<int>.GetEnumerator()
		{	// enumerate collection
			return new TreeEnumerator<int, int>(_Myhead._Left);
		}

		void ICollection<int>.Add(int _Val)
		{	// add single value
			// The insert result is discarded, so adding a value already present gives no signal
			// here.
			GenericPair<IntTreeNode, bool> where = default(GenericPair<IntTreeNode, bool>);
			insert_node(ref where, _Val);
		}

		void ICollection<int>.Clear()
		{	// clear the collection
			clear();
		}

		bool ICollection<int>.Contains(int _Val)
		{	// find which values match _Val
			// Linear scan in ascending order: O(n) and not a tree search.
			for (IntTreeNode node = _Myhead._Left; node != _Myhead; node = node.next_node())
				if (_Val.Equals(node._Value))
					return true;
			return false;
		}

		bool ICollection<int>.Remove(int _Val)
		{	// erase elements that match _Val
			// Only the first match is erased; returns false when nothing matches, including on an
			// empty set.
			for (IntTreeNode node = _Myhead._Left; node != _Myhead; node = node.next_node())
				if (_Val.Equals(node._Value))
				{	// erase matching value
					erase_node(node);
					return true;
				}
			return false;
		}
	}
}
