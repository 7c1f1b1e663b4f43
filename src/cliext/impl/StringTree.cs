namespace cliext.impl
{
	// set of strings (base class), ordered by StringTreeTraits
	internal class StringTree : StringTreeTraits
	{
		public StringTree(StringTree _Right)
			: base(_Right.comp)
		{	// construct from other
			_Copy(_Right);
		}

		public StringTree()
		{	// construct empty set
		}

		public virtual object Clone()
		{	// make a copy of this set
			return new StringTree(this);
		}

		protected override ref StringTreeNode _Left(StringTreeNode _Node) { return ref _Node._Left; }
		protected override ref StringTreeNode _Parent(StringTreeNode _Node) { return ref _Node._Parent; }
		protected override ref StringTreeNode _Right(StringTreeNode _Node) { return ref _Node._Right; }
		protected override ref sbyte _Color(StringTreeNode _Node) { return ref _Node._Color; }
		protected override string _Getkey(ref string _Val) { return get_key(ref _Val); }
		protected override bool _Less(string _Key1, string _Key2) { return comp(_Key1, _Key2); }
		protected override bool _Ismulti() { return _Multi; }
		protected override void _Freenode(StringTreeNode _Node) { _Node._Head = null; }

		protected override StringTreeNode _Buynode(string _Val)
		{	// red node linked to the head
			return new StringTreeNode(_Myhead, _Myhead, _Myhead, _Myhead, _Val, 0);
		}

		protected override StringTreeNode _Buyhead()
		{	// head node owned by this set
			StringTreeNode _Head = new StringTreeNode(null, null, null, null, null, 1);
			_Head._Head = _Head._Left = _Head._Parent = _Head._Right = _Head;
			_Head._Mycont = this;
			return _Head;
		}
	}
}
