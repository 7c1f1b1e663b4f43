// Stand-in for STL/CLR (Microsoft.VisualC.STLCLR.dll), which Mono does not have: only the members
// that the callers in src/cliext use, written from those callers. Iterator members take the
// method form (get_bias, get_node, get_cref, get_ref).
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualC.StlClr.Generic;

namespace Microsoft.VisualC.StlClr
{
	public delegate TResult BinaryDelegate<TParam1, TParam2, TResult>(TParam1 _Left, TParam2 _Right);

	// pair of values; equal when both members are equal
	public class GenericPair<TValue1, TValue2>
	{
		public TValue1 first;
		public TValue2 second;

		public GenericPair(TValue1 _Val1)
		{	// construct from first, default second
			first = _Val1;
		}

		public GenericPair(TValue1 _Val1, TValue2 _Val2)
		{	// construct from both members
			first = _Val1;
			second = _Val2;
		}

		public override bool Equals(object _Right)
		{	// compare both members
			GenericPair<TValue1, TValue2> _Pair = _Right as GenericPair<TValue1, TValue2>;
			return _Pair != null && Equals(first, _Pair.first) && Equals(second, _Pair.second);
		}

		public override int GetHashCode()
		{	// hash both members
			return (first == null ? 0 : first.GetHashCode()) ^ (second == null ? 0 : second.GetHashCode());
		}
	}

	// enumerates a tree from its first node, in order, until the head
	public class TreeEnumerator<TKey, TValue> : IEnumerator<TValue>
	{
		INode<TValue> _Myfirst;
		INode<TValue> _Mynode;	// null before the first MoveNext

		public TreeEnumerator(INode<TValue> _First)
		{	// construct from first node
			_Myfirst = _First;
		}

		public TValue Current
		{
			get { return _Mynode._Value; }
		}

		object IEnumerator.Current
		{
			get { return Current; }
		}

		public bool MoveNext()
		{	// step to the next node, staying on the head at the end
			if (_Mynode == null)
				_Mynode = _Myfirst;
			else if (!_Mynode.is_head())
				_Mynode = _Mynode.next_node();
			return !_Mynode.is_head();
		}

		public void Reset()
		{	// go back before the first node
			_Mynode = null;
		}

		public void Dispose()
		{
		}
	}
}

namespace Microsoft.VisualC.StlClr.Generic
{
	public interface IBaseIterator<TValue>
	{
		int get_bias();
		object get_node();
		bool valid();
		object container();
		void next();
	}

	public interface IInputIterator<TValue> : IBaseIterator<TValue>
	{
		bool equal_to(IInputIterator<TValue> _Right);
		ref TValue get_cref();
	}

	public interface IOutputIterator<TValue> : IBaseIterator<TValue>
	{
		ref TValue get_ref();
	}

	public interface IBidirectionalIterator<TValue> : IInputIterator<TValue>, IOutputIterator<TValue>
	{
		void prev();
	}

	public interface IRandomAccessIterator<TValue> : IBidirectionalIterator<TValue>
	{
	}

	// container that owns tree nodes; the head node of a tree points to it
	public interface IBidirectionalContainer<TValue>
	{
	}

	public interface INode<TValue>
	{
		IBidirectionalContainer<TValue> container();
		bool is_head();
		INode<TValue> next_node();
		INode<TValue> prev_node();
		ref TValue _Value { get; }
	}

	// iterator at a node of some container
	public class ContainerBidirectionalIterator<TValue>
	{
		INode<TValue> _Mynode;

		public ContainerBidirectionalIterator(INode<TValue> _Node)
		{	// construct from node
			_Mynode = _Node;
		}

		public object get_node()
		{	// get current node
			return _Mynode;
		}
	}
}
