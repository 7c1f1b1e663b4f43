using System;
using System.Collections;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext.impl
{
	/// <summary>
	/// The red-black tree behind every cliext set and map. _Myhead is a head node: its _Parent is
	/// the root, its _Left the smallest node, its _Right the largest; empty links point to the head.
	/// Color: red = 0, black = 1. The traits classes derive from it, so each tree still derives
	/// from its traits as in STL/CLR; a tree supplies its node links, and the order (_Less) and
	/// whether equal keys may repeat (_Ismulti) from its traits' comp and _Multi.
	/// </summary>
	internal abstract class Tree<TNode, TKey, TValue> : IBidirectionalContainer<TValue>, IEnumerable, IDisposable
		where TNode : class, INode<TValue>
	{
		internal TNode _Myhead;	// head node
		internal int _Mysize;	// number of elements

		protected Tree()
		{	// construct empty tree
			_Myhead = _Buyhead();
		}

		protected abstract ref TNode _Left(TNode _Node);
		protected abstract ref TNode _Parent(TNode _Node);
		protected abstract ref TNode _Right(TNode _Node);
		protected abstract ref sbyte _Color(TNode _Node);
		protected abstract TNode _Buyhead();	// head linked to itself, black, owned by this
		protected abstract TNode _Buynode(TValue _Val);	// red node linked to the head
		protected abstract void _Freenode(TNode _Node);	// detach an erased node from the tree
		protected abstract TKey _Getkey(ref TValue _Val);
		protected abstract bool _Less(TKey _Key1, TKey _Key2);
		protected abstract bool _Ismulti();

		protected virtual TValue _Copyvalue(TValue _Val)
		{	// value for the copy of a tree
			return _Val;
		}

		protected void _Copy(Tree<TNode, TKey, TValue> _Src)
		{	// insert copies of the values of _Src
			GenericPair<TNode, bool> _Ans = null;
			for (TNode _Node = _Left(_Src._Myhead); _Node != _Src._Myhead; _Node = (TNode)_Node.next_node())
				insert_node(ref _Ans, _Copyvalue(_Node._Value));
		}

		/// <summary>
		/// Inserts _Val after any equal keys, or, when keys are unique and one equal to _Val's is
		/// present, leaves the tree as it is; _Ans gets the node and whether it is new.
		/// </summary>
		public void insert_node(ref GenericPair<TNode, bool> _Ans, TValue _Val)
		{	// insert a node holding _Val
			TKey _Keyval = _Getkey(ref _Val);
			TNode _Where = lower_bound_node(_Keyval);
			if (!_Ismulti() && _Where != _Myhead && !_Less(_Keyval, _Getkey(ref _Where._Value)))
			{	// equal key present
				_Ans = new GenericPair<TNode, bool>(_Where, false);
				return;
			}

			TNode _Wherenode = _Myhead;
			bool _Addright = false;
			for (TNode _Trynode = _Parent(_Myhead); _Trynode != _Myhead; _Trynode = _Child(_Trynode, _Addright))
			{	// descend to the leaf link where _Val belongs
				_Wherenode = _Trynode;
				_Addright = !_Less(_Keyval, _Getkey(ref _Trynode._Value));
			}

			TNode _Node = _Buynode(_Val);
			_Parent(_Node) = _Wherenode;
			if (_Wherenode == _Myhead)
				_Parent(_Myhead) = _Left(_Myhead) = _Right(_Myhead) = _Node;	// first node
			else
			{	// link under _Wherenode, keeping the head's smallest and largest
				_Child(_Wherenode, _Addright) = _Node;
				if (_Wherenode == _Child(_Myhead, _Addright))
					_Child(_Myhead, _Addright) = _Node;
			}
			++_Mysize;

			for (TNode _Pnode = _Node; _Color(_Parent(_Pnode)) == 0; )
			{	// a red node under a red parent: recolor, or rotate and stop
				TNode _Parentnode = _Parent(_Pnode);
				TNode _Grandnode = _Parent(_Parentnode);
				bool _Side = _Parentnode == _Right(_Grandnode);
				TNode _Uncle = _Child(_Grandnode, !_Side);
				if (_Color(_Uncle) == 0)
				{	// red uncle: push the red up to the grandparent
					_Color(_Parentnode) = _Color(_Uncle) = 1;
					_Color(_Grandnode) = 0;
					_Pnode = _Grandnode;
				}
				else
				{	// black uncle: bring the inner child outside, then rotate the grandparent
					if (_Pnode == _Child(_Parentnode, !_Side))
					{
						_Rotate(_Parentnode, _Side);
						_Parentnode = _Pnode;
					}
					_Color(_Parentnode) = 1;
					_Color(_Grandnode) = 0;
					_Rotate(_Grandnode, !_Side);
					break;
				}
			}
			_Color(_Parent(_Myhead)) = 1;	// root is black
			_Ans = new GenericPair<TNode, bool>(_Node, true);
		}

		public void erase_node(TNode _Where)
		{	// unlink _Where and restore the red-black balance
			TNode _Fixnode;	// the node that takes the removed place (maybe the head)
			TNode _Fixnodeparent;
			TNode _Pnode = _Where;	// the node that leaves its place
			if (_Left(_Where) == _Myhead)
				_Fixnode = _Right(_Where);
			else if (_Right(_Where) == _Myhead)
				_Fixnode = _Left(_Where);
			else
			{	// two subtrees: the successor takes _Where's place
				_Pnode = _Min(_Right(_Where));
				_Fixnode = _Right(_Pnode);
			}

			if (_Pnode == _Where)
			{	// at most one subtree: lift it into _Where's place
				_Fixnodeparent = _Parent(_Where);
				if (_Fixnode != _Myhead)
					_Parent(_Fixnode) = _Fixnodeparent;
				_Link_to(_Where) = _Fixnode;
				if (_Left(_Myhead) == _Where)
					_Left(_Myhead) = _Fixnode == _Myhead ? _Fixnodeparent : _Min(_Fixnode);
				if (_Right(_Myhead) == _Where)
					_Right(_Myhead) = _Fixnode == _Myhead ? _Fixnodeparent : _Max(_Fixnode);
			}
			else
			{	// move the successor _Pnode into _Where's place
				_Parent(_Left(_Where)) = _Pnode;
				_Left(_Pnode) = _Left(_Where);
				if (_Pnode == _Right(_Where))
					_Fixnodeparent = _Pnode;
				else
				{	// _Pnode leaves deeper in the right subtree
					_Fixnodeparent = _Parent(_Pnode);
					if (_Fixnode != _Myhead)
						_Parent(_Fixnode) = _Fixnodeparent;
					_Left(_Fixnodeparent) = _Fixnode;
					_Right(_Pnode) = _Right(_Where);
					_Parent(_Right(_Where)) = _Pnode;
				}
				_Link_to(_Where) = _Pnode;
				_Parent(_Pnode) = _Parent(_Where);
				sbyte _Pcolor = _Color(_Pnode);	// _Where now holds the color that left
				_Color(_Pnode) = _Color(_Where);
				_Color(_Where) = _Pcolor;
			}

			if (_Color(_Where) == 1)
			{	// a black node left: _Fixnode's side is one black short
				for (; _Fixnode != _Parent(_Myhead) && _Color(_Fixnode) == 1;
					_Fixnode = _Fixnodeparent, _Fixnodeparent = _Parent(_Fixnode))
				{
					bool _Side = _Fixnode != _Left(_Fixnodeparent);	// its sibling is never the head
					TNode _Sibling = _Child(_Fixnodeparent, !_Side);
					if (_Color(_Sibling) == 0)
					{	// red sibling: rotate it up to get a black one
						_Color(_Sibling) = 1;
						_Color(_Fixnodeparent) = 0;
						_Rotate(_Fixnodeparent, _Side);
						_Sibling = _Child(_Fixnodeparent, !_Side);
					}
					if (_Color(_Left(_Sibling)) == 1 && _Color(_Right(_Sibling)) == 1)
						_Color(_Sibling) = 0;	// both nephews black: move the shortage up
					else
					{	// a red nephew: make it the outer one, then rotate the parent and stop
						if (_Color(_Child(_Sibling, !_Side)) == 1)
						{
							_Color(_Child(_Sibling, _Side)) = 1;
							_Color(_Sibling) = 0;
							_Rotate(_Sibling, !_Side);
							_Sibling = _Child(_Fixnodeparent, !_Side);
						}
						_Color(_Sibling) = _Color(_Fixnodeparent);
						_Color(_Fixnodeparent) = 1;
						_Color(_Child(_Sibling, !_Side)) = 1;
						_Rotate(_Fixnodeparent, _Side);
						break;
					}
				}
				_Color(_Fixnode) = 1;
			}
			--_Mysize;
			_Freenode(_Where);
		}

		public int erase(TKey _Keyval)
		{	// erase the elements with key _Keyval, return how many
			int _Count = 0;
			for (TNode _Node; (_Node = lower_bound_node(_Keyval)) != _Myhead
				&& !_Less(_Keyval, _Getkey(ref _Node._Value)); ++_Count)
				erase_node(_Node);
			return _Count;
		}

		public int count(TKey _Keyval)
		{	// count the elements with key _Keyval
			int _Count = 0;
			for (TNode _Node = lower_bound_node(_Keyval); _Node != _Myhead
				&& !_Less(_Keyval, _Getkey(ref _Node._Value)); _Node = (TNode)_Node.next_node())
				++_Count;
			return _Count;
		}

		public TNode find_node(TKey _Keyval)
		{	// the first node with key _Keyval, or the head
			TNode _Node = lower_bound_node(_Keyval);
			return _Node == _Myhead || _Less(_Keyval, _Getkey(ref _Node._Value)) ? _Myhead : _Node;
		}

		TNode lower_bound_node(TKey _Keyval)
		{	// the first node whose key is not less than _Keyval, or the head
			TNode _Where = _Myhead;
			for (TNode _Node = _Parent(_Myhead); _Node != _Myhead; )
				if (_Less(_Getkey(ref _Node._Value), _Keyval))
					_Node = _Right(_Node);
				else
				{	// candidate, look further left
					_Where = _Node;
					_Node = _Left(_Node);
				}
			return _Where;
		}

		public void clear()
		{	// erase all elements
			while (_Mysize != 0)
				erase_node(_Left(_Myhead));
		}

		public void Dispose()
		{	// release the elements
			clear();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{	// enumerate the values in order
			return new TreeEnumerator<TKey, TValue>(_Left(_Myhead));
		}

		ref TNode _Child(TNode _Node, bool _Rightside)
		{	// the left or right link of _Node
			if (_Rightside)
				return ref _Right(_Node);
			return ref _Left(_Node);
		}

		ref TNode _Link_to(TNode _Node)
		{	// the link that points down at _Node
			TNode _Pnode = _Parent(_Node);
			if (_Pnode == _Myhead)
				return ref _Parent(_Myhead);	// the root
			return ref _Child(_Pnode, _Node == _Right(_Pnode));
		}

		void _Rotate(TNode _Node, bool _Toright)
		{	// rotate the child on the other side up into _Node's place
			TNode _Up = _Child(_Node, !_Toright);
			_Child(_Node, !_Toright) = _Child(_Up, _Toright);
			if (_Child(_Up, _Toright) != _Myhead)
				_Parent(_Child(_Up, _Toright)) = _Node;
			_Link_to(_Node) = _Up;
			_Parent(_Up) = _Parent(_Node);
			_Child(_Up, _Toright) = _Node;
			_Parent(_Node) = _Up;
		}

		TNode _Min(TNode _Node)
		{	// the smallest node of the subtree at _Node
			while (_Left(_Node) != _Myhead)
				_Node = _Left(_Node);
			return _Node;
		}

		TNode _Max(TNode _Node)
		{	// the largest node of the subtree at _Node
			while (_Right(_Node) != _Myhead)
				_Node = _Right(_Node);
			return _Node;
		}
	}
}
