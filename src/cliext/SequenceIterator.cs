using System;
using Bradeto;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
	/// <summary>
	/// Mutable random-access iterator over a SequenceContainer of PosPtr; the position is the
	/// offset, checked when an element is reached.
	/// </summary>
	internal struct SequenceIterator : IRandomAccessIterator<PropertySorter.PosPtr>
	{
		internal impl.SequenceContainer _Mycont;
		internal int _Myoffset;

		public SequenceIterator(impl.SequenceContainer _Cont, int _Offset)
		{
			_Mycont = _Cont;
			_Myoffset = _Offset;
		}

		public int get_bias() { return _Myoffset; }
		public object get_node() { return null; }
		public bool valid() { return _Mycont != null && _Mycont.valid_bias(_Myoffset); }
		public object container() { return _Mycont; }
		public void next() { ++_Myoffset; }
		public void prev() { --_Myoffset; }
		public ref PropertySorter.PosPtr get_cref() { return ref get_ref(); }

		public ref PropertySorter.PosPtr get_ref()
		{	// return reference to the element at the offset
			return ref _Mycont.at(_Myoffset);
		}

		public bool equal_to(IInputIterator<PropertySorter.PosPtr> _Right)
		{	// test for iterator equality
			return _Mycont == _Right.container() && _Myoffset == _Right.get_bias();
		}

		public int distance(IRandomAccessIterator<PropertySorter.PosPtr> _Right)
		{	// find distance between iterators of one container
			if (_Mycont != _Right.container())
				throw new ArgumentException();
			return _Myoffset - _Right.get_bias();
		}

		public static SequenceIterator op_Addition(ref SequenceIterator _Left, int _Right)
		{	// return iterator + integer
			return new SequenceIterator(_Left._Mycont, _Left._Myoffset + _Right);
		}
	}
}

namespace cliext.impl
{
	// vector of PosPtr with a fixed size
	internal class SequenceContainer : IDisposable
	{
		internal PropertySorter.PosPtr[] _Myarray;
		internal int _Mysize;

		public SequenceContainer(int _Count)
		{	// construct with _Count default elements
			_Myarray = new PropertySorter.PosPtr[_Count];
			_Mysize = _Count;
		}

		public ref PropertySorter.PosPtr this[int _Pos]
		{
			get { return ref at(_Pos); }
		}

		public ref PropertySorter.PosPtr at(int _Pos)
		{	// return reference to element _Pos
			return ref _Myarray[_Pos];
		}

		public bool valid_bias(int _Bias)
		{	// test if _Bias is a position in the container, end included
			return 0 <= _Bias && _Bias <= _Mysize;
		}

		public SequenceIterator make_iterator(int _Offset)
		{	// return iterator at _Offset
			return new SequenceIterator(this, _Offset);
		}

		public void Dispose()
		{	// release the elements
			_Myarray = null;
			_Mysize = 0;
		}
	}
}
