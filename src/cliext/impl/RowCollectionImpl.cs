using Microsoft.VisualC.StlClr;

namespace cliext.impl
{
	// set of int values (base class), ordered by IntTreeTraits
	internal class RowCollectionImpl : IntTreeTraits
	{
		public RowCollectionImpl(RowCollectionImpl _Right)
			: base(_Right.comp)
		{	// construct from other
			_Copy(_Right);
		}

		public RowCollectionImpl()
		{	// construct empty set
		}

		public virtual object Clone()
		{	// make a copy of this set
			return new RowCollectionImpl(this);
		}

		public IntTreeIterator begin()
		{	// iterator at the smallest value
			return new IntTreeIterator(_Myhead._Left);
		}

		public IntTreeIterator end()
		{	// iterator past the largest value
			return new IntTreeIterator(_Myhead);
		}

		public TreeReverseIterator rbegin()
		{	// reverse iterator at the largest value
			return new TreeReverseIterator { _Myiter = end() };
		}

		public TreeReverseIterator rend()
		{	// reverse iterator past the smallest value
			return new TreeReverseIterator { _Myiter = begin() };
		}

		public void insert(ref GenericPair<IntTreeIterator, bool> _Ans, int _Val)
		{	// insert _Val unless present; _Ans gets its position and whether it is new
			GenericPair<IntTreeNode, bool> _Pr = null;
			insert_node(ref _Pr, _Val);
			_Ans = new GenericPair<IntTreeIterator, bool>(new IntTreeIterator(_Pr.first), _Pr.second);
		}

		protected override ref IntTreeNode _Left(IntTreeNode _Node) { return ref _Node._Left; }
		protected override ref IntTreeNode _Parent(IntTreeNode _Node) { return ref _Node._Parent; }
		protected override ref IntTreeNode _Right(IntTreeNode _Node) { return ref _Node._Right; }
		protected override ref sbyte _Color(IntTreeNode _Node) { return ref _Node._Color; }
		protected override int _Getkey(ref int _Val) { return get_key(ref _Val); }
		protected override bool _Less(int _Key1, int _Key2) { return comp(_Key1, _Key2); }
		protected override bool _Ismulti() { return _Multi; }
		protected override void _Freenode(IntTreeNode _Node) { _Node._Head = null; }

		protected override IntTreeNode _Buynode(int _Val)
		{	// red node linked to the head
			return new IntTreeNode(_Myhead, _Myhead, _Myhead, _Myhead, _Val, 0);
		}

		protected override IntTreeNode _Buyhead()
		{	// head node owned by this set
			IntTreeNode _Head = new IntTreeNode(null, null, null, null, 0, 1);
			_Head._Head = _Head._Left = _Head._Parent = _Head._Right = _Head;
			_Head._Mycont = this;
			return _Head;
		}
	}
}

namespace cliext
{
	internal partial struct TreeReverseIterator
	{
		public ref int get_cref()
		{	// return reference to the value before _Myiter
			return ref get_ref();
		}

		public ref int get_ref()
		{	// return reference to the value before _Myiter
			return ref ((impl.IntTreeNode)get_node())._Value;
		}
	}
}
