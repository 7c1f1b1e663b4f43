global using ProfileIterator = cliext.impl.MapTree<ProfileKey, int>.TreeIterator;
global using MaterialIterator = cliext.impl.MapTree<MaterialKey, int>.TreeIterator;
global using CombinationIterator = cliext.impl.MapTree<CombinationKey, Bradeto.BradetoCombinationBase>.TreeIterator;
using System;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext.impl
{
	/// <summary>
	/// Map from TKey to TMapped, holding GenericPair values. Its node and iterator are nested, so
	/// inside the maps that derive from it the simple names TreeNode and TreeIterator mean these.
	/// </summary>
	internal abstract class MapTree<TKey, TMapped> : Tree<MapTree<TKey, TMapped>.TreeNode, TKey, GenericPair<TKey, TMapped>>
	{
		// tree node holding a key-value pair
		internal class TreeNode : INode<GenericPair<TKey, TMapped>>
		{
			public IBidirectionalContainer<GenericPair<TKey, TMapped>> _Mycont;	// owning container, set on the head node only
			public TreeNode _Head;
			public TreeNode _Left;
			public TreeNode _Parent;
			public TreeNode _Right;
			public GenericPair<TKey, TMapped> _Myval;
			public sbyte _Color;	// red = 0, black = 1

			public IBidirectionalContainer<GenericPair<TKey, TMapped>> container()
			{	// get container pointer
				return _Head == null ? null : _Head._Mycont;
			}

			public bool is_head()
			{	// test if this is the head node
				return _Mycont != null;
			}

			public TreeNode next_node()
			{	// the next node in key order; the head follows the largest
				if (this == _Head || _Head == null)
					throw new InvalidOperationException();
				TreeNode _Pnode = this;
				if (!_Right.is_head())
					for (_Pnode = _Right; !_Pnode._Left.is_head(); _Pnode = _Pnode._Left)
						;	// smallest of the right subtree
				else
				{	// climb out of right subtrees
					while (!_Pnode._Parent.is_head() && _Pnode == _Pnode._Parent._Right)
						_Pnode = _Pnode._Parent;
					_Pnode = _Pnode._Parent;
				}
				return _Pnode;
			}

			public TreeNode prev_node()
			{	// the previous node in key order; the largest precedes the head
				if (_Head == null)
					throw new InvalidOperationException();
				if (is_head())
					return _Right;
				TreeNode _Pnode = this;
				if (!_Left.is_head())
					for (_Pnode = _Left; !_Pnode._Right.is_head(); _Pnode = _Pnode._Right)
						;	// largest of the left subtree
				else
				{	// climb out of left subtrees; the smallest node has no predecessor
					while (!_Pnode._Parent.is_head() && _Pnode == _Pnode._Parent._Left)
						_Pnode = _Pnode._Parent;
					_Pnode = _Pnode._Parent;
					if (_Pnode.is_head())
						throw new InvalidOperationException();
				}
				return _Pnode;
			}

			public ref GenericPair<TKey, TMapped> _Value
			{
				get
				{	// the head holds no value
					if (this == _Head || _Head == null)
						throw new InvalidOperationException();
					return ref _Myval;
				}
			}

			INode<GenericPair<TKey, TMapped>> INode<GenericPair<TKey, TMapped>>.next_node()
			{
				return next_node();
			}

			INode<GenericPair<TKey, TMapped>> INode<GenericPair<TKey, TMapped>>.prev_node()
			{
				return prev_node();
			}
		}

		// iterator over the map's nodes
		internal struct TreeIterator
		{
			internal TreeNode _Mynode;

			public TreeIterator(TreeNode _Node)
			{	// construct from node
				_Mynode = _Node;
			}

			public ref GenericPair<TKey, TMapped> get_ref()
			{	// the designated key-value pair
				return ref _Mynode._Value;
			}

			public bool equal_to(ref TreeIterator _Right)
			{	// test for iterator equality
				return _Mynode == _Right._Mynode;
			}

			public bool op_Inequality(ref TreeIterator _Right)
			{	// test for iterator inequality
				return !equal_to(ref _Right);
			}

			public static TreeIterator op_Increment(ref TreeIterator _Left)
			{	// preincrement
				_Left._Mynode = _Left._Mynode.next_node();
				return _Left;
			}

			public static GenericPair<TKey, TMapped> op_MemberSelection(ref TreeIterator _Left)
			{	// the designated key-value pair, for -> access
				return _Left.get_ref();
			}
		}

		public TreeIterator begin()
		{	// iterator at the smallest key
			return new TreeIterator(_Myhead._Left);
		}

		public TreeIterator end()
		{	// iterator past the largest key
			return new TreeIterator(_Myhead);
		}

		public TreeIterator find(TKey _Keyval)
		{	// iterator at the element with key _Keyval, or end()
			return new TreeIterator(find_node(_Keyval));
		}

		public ref TMapped this[TKey _Keyval]
		{
			get
			{	// the value mapped to _Keyval, inserted with a default value when absent
				GenericPair<TreeNode, bool> _Pr = null;
				insert_node(ref _Pr, new GenericPair<TKey, TMapped>(_Keyval));
				return ref _Pr.first._Myval.second;
			}
		}

		protected override ref TreeNode _Left(TreeNode _Node) { return ref _Node._Left; }
		protected override ref TreeNode _Parent(TreeNode _Node) { return ref _Node._Parent; }
		protected override ref TreeNode _Right(TreeNode _Node) { return ref _Node._Right; }
		protected override ref sbyte _Color(TreeNode _Node) { return ref _Node._Color; }
		protected override TKey _Getkey(ref GenericPair<TKey, TMapped> _Val) { return _Val.first; }
		protected override void _Freenode(TreeNode _Node) { _Node._Head = null; }

		protected override GenericPair<TKey, TMapped> _Copyvalue(GenericPair<TKey, TMapped> _Val)
		{	// a copy gets its own pairs, sharing the keys
			return new GenericPair<TKey, TMapped>(_Val.first, _Val.second);
		}

		protected override TreeNode _Buynode(GenericPair<TKey, TMapped> _Val)
		{	// red node linked to the head
			return new TreeNode { _Head = _Myhead, _Left = _Myhead, _Parent = _Myhead, _Right = _Myhead, _Myval = _Val };
		}

		protected override TreeNode _Buyhead()
		{	// head node owned by this map
			TreeNode _Head = new TreeNode { _Mycont = this, _Color = 1 };
			_Head._Head = _Head._Left = _Head._Parent = _Head._Right = _Head;
			return _Head;
		}
	}
}
