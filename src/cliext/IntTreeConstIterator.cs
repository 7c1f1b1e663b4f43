using System;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
	// iterator for const containers
	internal struct IntTreeConstIterator : IBidirectionalIterator<int>
	{
		/// <summary>
		/// Holds the same node link as IntTreeIterator, but writable access through IOutputIterator
		/// is refused.
		/// </summary>
		internal impl.IntTreeNode _Mynode;

		public IntTreeConstIterator(impl.IntTreeNode _Node)
		{	// construct iterator from pointer
			_Mynode = _Node;
		}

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
		/// Throws ArgumentException when either side is unattached or they belong to different
		/// containers.
		/// </summary>
		public bool equal_to(IInputIterator<int> _Right)
		{	// test for iterator equality
			if (container() == null || container() != _Right.container())
				throw new ArgumentException();
			return 0 == _Right.get_bias() && _Mynode == _Right.get_node();
		}

		public ref int get_cref()
		{	// return reference to const value
			return ref _Mynode._Value;
		}

		public void prev()
		{	// decrement iterator
			_Mynode = _Mynode.prev_node();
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

		/// <summary>
		/// A const iterator has no writable reference, so this always throws.
		/// </summary>
		ref int IOutputIterator<int>.get_ref()
		{	// no writable reference for const iterator
			throw new InvalidOperationException();
		}

		void IBidirectionalIterator<int>.prev()
		{
			prev();
		}
	}
}
