using System;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext.impl
{
	// tree node holding an int value
	internal class IntTreeNode : INode<int>
	{
		/// <summary>
		/// Non-null only on the head node; is_head relies on this.
		/// </summary>
		public IBidirectionalContainer<int> _Mycont;
		/// <summary>
		/// Every node, the head included, points to the head, so container() can reach _Mycont.
		/// </summary>
		public IntTreeNode _Head;
		public IntTreeNode _Left;
		public IntTreeNode _Parent;
		public IntTreeNode _Right;
		public int _Myval;
		public sbyte _Color;

		public IntTreeNode(IntTreeNode _Larg, IntTreeNode _Parg, IntTreeNode _Rarg, IntTreeNode _Harg, int _Val, sbyte _Carg)
		{	// construct with specified pointers, value and color
			_Mycont = null;
			_Head = _Harg;
			_Left = _Larg;
			_Parent = _Parg;
			_Right = _Rarg;
			_Myval = _Val;
			_Color = _Carg;
		}

		public IntTreeNode()
		{	// construct
		}

		public IBidirectionalContainer<int> container()
		{	// get pointer to container
			return _Head == null ? null : _Head._Mycont;
		}

		public bool is_head()
		{	// test for head node
			return _Mycont != null;
		}

		/// <summary>
		/// Follows right links until a link points to the head; empty children are linked to the
		/// head, not set to null.
		/// </summary>
		public IntTreeNode max_node()
		{	// get largest node
			IntTreeNode node = this;
			while (!node._Right.is_head())
				node = node._Right;	// go right
			return node;
		}

		public IntTreeNode min_node()
		{	// get smallest node
			IntTreeNode node = this;
			while (!node._Left.is_head())
				node = node._Left;	// go left
			return node;
		}

		/// <summary>
		/// Calling this on the head or on an unattached node throws. The successor of the largest
		/// node is the head, which serves as end.
		/// </summary>
		public IntTreeNode next_node()
		{	// get next node
			if (this == _Head || _Head == null)
				throw new InvalidOperationException();
			if (!_Right.is_head())
				return _Right.min_node();

			// node has no right subtree, climb parents to get successor
			IntTreeNode node = this;
			IntTreeNode parent;
			while (!(parent = node._Parent).is_head() && node == parent._Right)
				node = parent;
			return parent;
		}

		public IntTreeNode prev_node()
		{	// get previous node
			if (_Head == null)
				throw new InvalidOperationException();
			// The head's _Right holds the largest node, so stepping back from end reaches the last
			// element.
			if (is_head())
				return _Right;	// this is the head node, return largest
			if (!_Left.is_head())
				return _Left.max_node();

			// node has no left subtree, climb parents to get predecessor
			IntTreeNode node = this;
			IntTreeNode parent;
			while (!(parent = node._Parent).is_head() && node == parent._Left)
				node = parent;
			// Climbing up to the head means this is the smallest node, and stepping before begin
			// is an error.
			if (parent.is_head())
				throw new InvalidOperationException();	// head has no predecessor
			return parent;
		}

		public virtual ref int _Value
		{	// get reference to value
			get
			{
				// The head holds no value; reading it throws InvalidOperationException.
				if (this != _Head && _Head != null)
					return ref _Myval;
				throw new InvalidOperationException();
			}
		}

		IBidirectionalContainer<int> INode<int>.container()
		{
			return container();
		}

		bool INode<int>.is_head()
		{
			return is_head();
		}

		INode<int> INode<int>.next_node()
		{
			return next_node();
		}

		INode<int> INode<int>.prev_node()
		{
			return prev_node();
		}
	}
}
