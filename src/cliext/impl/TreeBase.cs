using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualC.StlClr;

namespace cliext.impl
{
	// map from ProfileKey to int (base class), ordered by ProfileMapTraits
	internal class TreeBase : ProfileMapTraits
	{
		public TreeBase(TreeBase _Right)
			: base(_Right.comp)
		{	// construct by copying _Right
			_Copy(_Right);
		}

		public TreeBase()
		{	// construct empty map
		}

		public virtual object Clone()
		{	// make a copy of this map
			return new TreeBase(this);
		}

		protected override bool _Less(ProfileKey _Key1, ProfileKey _Key2) { return comp(_Key1, _Key2); }
		protected override bool _Ismulti() { return _Multi; }

		protected override void _Freenode(TreeNode _Node)
		{	// detach the node and release its key
			base._Freenode(_Node);
			unmake_value(ref _Node._Myval);
		}
	}

	// enumerates the pairs of a ProfileKey map as KeyValuePair
	internal class TreePairEnumerator : IEnumerator<KeyValuePair<ProfileKey, int>>
	{
		TreeEnumerator<ProfileKey, GenericPair<ProfileKey, int>> _Myenum;

		public TreePairEnumerator(TreeBase.TreeNode _First)
		{	// construct from first node
			_Myenum = new TreeEnumerator<ProfileKey, GenericPair<ProfileKey, int>>(_First);
		}

		public KeyValuePair<ProfileKey, int> Current
		{
			get { return new KeyValuePair<ProfileKey, int>(_Myenum.Current.first, _Myenum.Current.second); }
		}

		object IEnumerator.Current
		{
			get { return Current; }
		}

		public bool MoveNext()
		{
			return _Myenum.MoveNext();
		}

		public void Reset()
		{
			_Myenum.Reset();
		}

		public void Dispose()
		{
		}
	}

	internal static class KeyHelper
	{
		public static void unmake_value(ref ProfileKey _Key)
		{	// release the key
			_Key = null;
		}
	}
}
