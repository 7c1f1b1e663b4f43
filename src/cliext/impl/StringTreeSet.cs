using System;
using System.Collections.Generic;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
namespace impl
{
	// set of strings (base class)
internal class StringTreeSet : StringTree,
	System.Collections.Generic.ICollection<System.String>,
	System.Collections.Generic.IEnumerable<System.String>
{
	public StringTreeSet(StringTreeSet _Right)
		: base(_Right)
		{	// construct from {set} _Right
		}

	public StringTreeSet()
		{	// construct empty {set}
		}

	// ICollection<String>::Count
	int System.Collections.Generic.ICollection<System.String>.Count
		{
		get
			{	// get value of _Mysize
			return (_Mysize);
			}
		}

	// ICollection<String>::IsReadOnly
	bool System.Collections.Generic.ICollection<System.String>.IsReadOnly
		{
		get
			{	// get read-only status
			return (false);
			}
		}

	// ICollection<String>::CopyTo
	void System.Collections.Generic.ICollection<System.String>.CopyTo(System.String[] _Dest, int _First)
		{	// copy array to _Dest starting at _First
		// Copies in sorted order by walking backward from the head: the head's prev_node is the
		// last node. _Dest must have room for _Mysize items from _First onward.
		int _Index = _Mysize - 1;
		for (StringTreeNode _Pnode = _Myhead; 0 <= _Index; --_Index)
			{	// skip all elements
			_Pnode = _Pnode.prev_node();
			_Dest[_Index + _First] = _Pnode._Value;
			}
		}

	// IEnumerable<String>::GetEnumerator
	System.Collections.Generic.IEnumerator<System.String>
		System.Collections.Generic.IEnumerable<System.String>.GetEnumerator()
		{	// iterate over {set}
		// Enumeration starts at the head's left link, which is the smallest node.
		return (new Microsoft.VisualC.StlClr.TreeEnumerator<System.String, System.String>(_Myhead._Left));
		}

	// ICollection<String>::Add
	void System.Collections.Generic.ICollection<System.String>.Add(System.String _Val)
		{	// insert element
		// Whether the insert happened is thrown away, so adding a duplicate gives no signal.
		GenericPair<StringTreeNode, bool> _Ans = default(GenericPair<StringTreeNode, bool>);
		insert_node(ref _Ans, _Val);
		}

	// ICollection<String>::Clear
	void System.Collections.Generic.ICollection<System.String>.Clear()
		{	// erase all elements
		clear();
		}

	// ICollection<String>::Contains
	bool System.Collections.Generic.ICollection<System.String>.Contains(System.String _Val)
		{	// return true if _Val in {set}
		// Uses a linear scan with string.Equals, not the tree's ordering, so the cost is O(n). A
		// null _Val throws.
		for (StringTreeNode _Pnode = _Myhead._Left; _Pnode != _Myhead;
			_Pnode = _Pnode.next_node())
			if (_Val.Equals(_Pnode._Value))
				return (true);	// found element
		return (false);
		}

	// ICollection<String>::Remove
	bool System.Collections.Generic.ICollection<System.String>.Remove(System.String _Val)
		{	// remove element _Val
		for (StringTreeNode _Pnode = _Myhead._Left; _Pnode != _Myhead;
			_Pnode = _Pnode.next_node())
			if (_Val.Equals(_Pnode._Value))
				{	// found element
				// Only the first match is removed, even if duplicates exist.
				erase_node(_Pnode);
				return (true);
				}
		return (false);
		}
	}
}
}
