using System;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
	// iterator for non-const containers
	internal struct IntTreeIterator : IBidirectionalIterator<int>
	{
		/// <summary>
		/// A null node makes the iterator invalid; next, prev and value access then throw
		/// NullReferenceException.
		/// </summary>
		internal impl.IntTreeNode _Mynode;

		public IntTreeIterator(ContainerBidirectionalIterator<int> _Right)
		{	// construct from container iterator
			_Mynode = (impl.IntTreeNode)_Right.get_node();
		}

		public IntTreeIterator(impl.IntTreeNode _Node)
		{	// construct iterator from pointer
			_Mynode = _Node;
		}

		public void op_Implicit(ref ContainerBidirectionalIterator<int> _Result)
		{	// convert to container iterator
			_Result = new ContainerBidirectionalIterator<int>(_Mynode);
		}

		/// <summary>
		/// Tree iterators carry no offset, so the bias is always zero and equality depends only on
		/// node identity.
		/// </summary>
		public int get_bias()
		{	// return bias
			return 0;
		}

		public object get_node()
		{	// return pointer to node
			return _Mynode;
		}

		public bool valid()
		{	// test if iterator is valid
			return container() != null;
		}

		public object container()
		{	// get pointer to container
			return _Mynode == null ? null : _Mynode.container();
		}

		public void next()
		{	// increment iterator
			_Mynode = _Mynode.next_node();
		}

		/// <summary>
		/// Iterators from different containers, or an unattached one, cannot be compared and raise
		/// ArgumentException instead of returning false.
		/// </summary>
		public bool equal_to(ref IntTreeIterator _Right)
		{	// test for iterator equality
			if (container() == null || container() != _Right.container())
				throw new ArgumentException();
			return _Mynode == _Right._Mynode;
		}

		public bool equal_to(IInputIterator<int> _Right)
		{	// test for iterator equality
			if (container() == null || container() != _Right.container())
				throw new ArgumentException();
			// A nonzero bias on the other iterator makes the result false even when both point at
			// the same node.
			return 0 == _Right.get_bias() && _Mynode == _Right.get_node();
		}

		/// <summary>
		/// Writes through this reference go straight into the node, and it is the same reference
		/// get_ref returns.
		/// </summary>
		public ref int get_cref()
		{	// return reference to const value
			return ref _Mynode._Value;
		}

		public ref int get_ref()
		{	// return reference to value
			return ref _Mynode._Value;
		}

		public void prev()
		{	// decrement iterator
			_Mynode = _Mynode.prev_node();
		}

		public static ref int op_PointerDereference(ref IntTreeIterator _Left)
		{	// return reference to designated value
			return ref _Left.get_ref();
		}

		/// <summary>
		/// Advances the iterator passed in and returns a copy of it, so caller and result agree
		/// afterward.
		/// </summary>
		public static IntTreeIterator op_Increment(ref IntTreeIterator _Left)
		{	// preincrement
			_Left.next();
			return _Left;
		}

		public bool op_Equality(ref IntTreeIterator _Right)
		{	// test if iterators are equal
			return equal_to(ref _Right);
		}

		public bool op_Inequality(ref IntTreeIterator _Right)
		{	// test if iterators are not equal
			return !equal_to(ref _Right);
		}

		int IBaseIterator<int>.get_bias()
		{
			return 0;
		}

		object IBaseIterator<int>.get_node()
		{
			return _Mynode;
		}

		bool IBaseIterator<int>.valid()
		{
			return valid();
		}

		object IBaseIterator<int>.container()
		{
			return container();
		}

		void IBaseIterator<int>.next()
		{
			next();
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
			prev();
		}
	}
}
