using System;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
	// reverse iterator over a non-const iterator
	internal partial struct TreeReverseIterator : IBidirectionalIterator<int>
	{
		/// <summary>
		/// _Myiter sits one step past the reverse position; the element shown is the one before
		/// _Myiter.
		/// </summary>
		internal IntTreeIterator _Myiter;

		public int get_bias()
		{	// return bias
			return 0;
		}

		/// <summary>
		/// Steps back and then forward to read the node in front of _Myiter, then restores _Myiter.
		/// At begin() the step back throws.
		/// </summary>
		public object get_node()
		{	// return pointer to node
			_Myiter.prev();
			impl.IntTreeNode node = _Myiter._Mynode;
			_Myiter.next();
			return node;
		}

		public bool valid()
		{	// test if iterator is valid
			return _Myiter.container() != null;
		}

		public object container()
		{	// get pointer to container
			return _Myiter.container();
		}

		/// <summary>
		/// Going forward in reverse order means going backward on the base iterator.
		/// </summary>
		public void next()
		{	// increment iterator
			_Myiter.prev();
		}

		public bool equal_to(ref TreeReverseIterator _Right)
		{	// test for iterator equality
			return _Myiter.equal_to(ref _Right._Myiter);
		}

		public bool equal_to(IInputIterator<int> _Right)
		{	// test for iterator equality
			if (_Myiter.container() == null || _Myiter.container() != _Right.container())
				throw new ArgumentException();
			// Compares _Myiter's own node, as equal_to(ref) does, and through the interface another
			// reverse iterator gives its _Myiter's node too, so the reverse end needs no step back.
			return 0 == _Right.get_bias() && _Myiter.get_node() == _Right.get_node();
		}

		/// <summary>
		/// Going backward in reverse order means going forward on the base iterator.
		/// </summary>
		public void prev()
		{	// decrement iterator
			_Myiter.next();
		}

		public static ref int op_PointerDereference(ref TreeReverseIterator _Left)
		{	// return reference to designated value
			return ref _Left.get_ref();
		}

		public static TreeReverseIterator op_Increment(ref TreeReverseIterator _Left)
		{	// preincrement
			_Left._Myiter.prev();
			return _Left;
		}

		public bool op_Equality(ref TreeReverseIterator _Right)
		{	// test if iterators are equal
			return equal_to(ref _Right);
		}

		public bool op_Inequality(ref TreeReverseIterator _Right)
		{	// test if iterators are not equal
			return !equal_to(ref _Right);
		}

		int IBaseIterator<int>.get_bias()
		{
			return 0;
		}

		object IBaseIterator<int>.get_node()
		{
			return _Myiter.get_node();
		}

		bool IBaseIterator<int>.valid()
		{
			return valid();
		}

		object IBaseIterator<int>.container()
		{
			return _Myiter.container();
		}

		void IBaseIterator<int>.next()
		{
			_Myiter.prev();
		}

		bool IInputIterator<int>.equal_to(IInputIterator<int> _Right)
		{
			return equal_to(_Right);
		}

		ref int IInputIterator<int>.get_cref()
		{
			return ref get_cref();
		}

		ref int IOutputIterator<int>.get_ref()
		{
			return ref get_ref();
		}

		void IBidirectionalIterator<int>.prev()
		{
			_Myiter.next();
		}
	}
}
