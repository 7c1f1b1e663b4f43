using System;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
namespace impl
{
	// tree node of a set of strings
internal class StringTreeNode
	: Microsoft.VisualC.StlClr.Generic.INode<System.String>
	{	// tree node
	/// <summary>
	/// A node is the head exactly when _Mycont is not null, and is_head depends on this.
	/// </summary>
	public IBidirectionalContainer<System.String> _Mycont;	// owning container, set on the head node only
	public StringTreeNode _Head;	// pointer to head node
	public StringTreeNode _Left;	// pointer to left subtree
	public StringTreeNode _Parent;	// pointer to parent node
	public StringTreeNode _Right;	// pointer to right subtree
	public System.String _Myval;	// the stored value
	public sbyte _Color;	// color of node: red = 0, black = 1

	public StringTreeNode(StringTreeNode _Larg, StringTreeNode _Parg, StringTreeNode _Rarg,
		StringTreeNode _Harg, System.String _Val, sbyte _Carg)
		{	// construct from values
		_Mycont = null;
		_Head = _Harg;
		_Left = _Larg;
		_Parent = _Parg;
		_Right = _Rarg;
		_Myval = _Val;
		_Color = _Carg;
		}

	public StringTreeNode()
		{	// construct empty value
		}

	public IBidirectionalContainer<System.String> container()
		{	// get container pointer
		// The owning container is reached through the head, so every node added to a tree needs
		// _Head set.
		return (_Head == null ? null : _Head._Mycont);
		}

	public bool is_head()
		{	// test if this is a head node
		return (_Mycont != null);
		}

	/// <summary>
	/// Leaf links point to the head rather than to null, so each walk stops at the head.
	/// </summary>
	public StringTreeNode max_node()
		{	// find end of right spine starting at this
		StringTreeNode _Pnode = this;
		while (!_Pnode._Right.is_head())
			_Pnode = _Pnode._Right;
		return (_Pnode);
		}

	public StringTreeNode min_node()
		{	// find end of left spine starting at this
		StringTreeNode _Pnode = this;
		while (!_Pnode._Left.is_head())
			_Pnode = _Pnode._Left;
		return (_Pnode);
		}

	public StringTreeNode next_node()
		{	// return next lexical node
		// Stepping forward from the head, or from a node that is in no tree, throws.
		if (this == _Head || _Head == null)
			throw (new InvalidOperationException());
		else if (!_Right.is_head())
			return (_Right.min_node());
		else
			{	// climb looking for right subtree
			StringTreeNode _Pnode;
			StringTreeNode _Pnodeh = this;
			// Climbs while the current node is a right child. The first parent reached from the
			// left is the successor; reaching the head means this was the last node, and the head,
			// acting as end, is returned.
			while (!(_Pnode = _Pnodeh._Parent).is_head()
				&& _Pnodeh == _Pnode._Right)
				_Pnodeh = _Pnode;
			return (_Pnode);
			}
		}

	public StringTreeNode prev_node()
		{	// return previous lexical node
		if (_Head == null)
			throw (new InvalidOperationException());
		else if (this.is_head())
			return (_Right);	// head points to rightmost node
		else if (!_Left.is_head())
			return (_Left.max_node());
		else
			{	// climb looking for left subtree
			StringTreeNode _Pnode;
			StringTreeNode _Pnodeh = this;
			while (!(_Pnode = _Pnodeh._Parent).is_head()
				&& _Pnodeh == _Pnode._Left)
				_Pnodeh = _Pnode;
			// Reaching the head here means this was the first node, so the step throws instead of
			// wrapping around.
			if (_Pnode.is_head())
				throw (new InvalidOperationException());
				// keep it from stepping back off front of tree
			return (_Pnode);
			}
		}

	public virtual ref System.String _Value
		{
		get
			{	// get reference to stored value
			// The head holds no value, so reading it throws.
			if (_Head == this || _Head == null)
				throw (new InvalidOperationException());
			return ref _Myval;
			}
		}

	// INode<String>::container
	IBidirectionalContainer<System.String> INode<System.String>.container()
		{	// get container pointer
		return (container());
		}

	// INode<String>::is_head
	bool INode<System.String>.is_head()
		{	// test if this is a head node
		return (is_head());
		}

	// INode<String>::next_node
	INode<System.String> INode<System.String>.next_node()
		{	// return next lexical node
		return (next_node());
		}

	// INode<String>::prev_node
	INode<System.String> INode<System.String>.prev_node()
		{	// return previous lexical node
		return (prev_node());
		}

	}
}
}
