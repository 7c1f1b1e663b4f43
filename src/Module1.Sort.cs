using cliext;
using Bradeto;

internal partial class Module1
{
	/// <summary>
	/// Sorts [_First, _Last) by _Pred (introsort): quicksort partitions around a median of three
	/// until the pieces are small, heap sort where the depth budget runs out, then one insertion
	/// sort over the whole range. _Pred breaks ties by original position, so the result is stable.
	/// </summary>
	internal static void SortRange(SequenceIterator _First, SequenceIterator _Last, PropertySorter _Pred)
	{
		int count = _Last.distance(_First);
		SortRange(_First, count, count, _Pred);
		for (int i = 1; i < count; i++)
		{
			SequenceIterator next = SequenceIterator.op_Addition(ref _First, i);
			PropertySorter.PosPtr val = next.get_ref();
			int hole = i;
			for (; 0 < hole; hole--)
			{
				SequenceIterator prev = SequenceIterator.op_Addition(ref _First, hole - 1);
				if (!_Pred.op_FunctionCall(ref val, ref prev.get_ref()))
				{
					break;
				}
				SequenceIterator.op_Addition(ref _First, hole).get_ref() = prev.get_ref();
			}
			SequenceIterator.op_Addition(ref _First, hole).get_ref() = val;
		}
	}

	/// <summary>
	/// Partitions the _Count elements at _First into pieces of at most 32, each in place among the
	/// others; _Ideal is the depth budget, and a piece that outlasts it is heap sorted.
	/// </summary>
	internal static void SortRange(SequenceIterator _First, int _Count, int _Ideal, PropertySorter _Pred)
	{
		while (32 < _Count && 0 < _Ideal)
		{
			SequenceIterator mid = SequenceIterator.op_Addition(ref _First, _Count / 2);
			MedianOfThree(_First, mid, SequenceIterator.op_Addition(ref _First, _Count - 1), _Pred);
			// Hoare partition around the median value; _First and _Last - 1 now bound both scans.
			PropertySorter.PosPtr pivot = mid.get_ref();
			int i = -1;
			int j = _Count;
			while (true)
			{
				SequenceIterator left;
				SequenceIterator right;
				do
				{
					left = SequenceIterator.op_Addition(ref _First, ++i);
				}
				while (_Pred.op_FunctionCall(ref left.get_ref(), ref pivot));
				do
				{
					right = SequenceIterator.op_Addition(ref _First, --j);
				}
				while (_Pred.op_FunctionCall(ref pivot, ref right.get_ref()));
				if (j <= i)
				{
					break;
				}
				SwapElements(left, right);
			}
			// [0, j] is not above the pivot and (j, _Count) not below it; recurse on the smaller.
			_Ideal = _Ideal / 2 + _Ideal / 4;
			SequenceIterator upper = SequenceIterator.op_Addition(ref _First, j + 1);
			if (j + 1 < _Count - j - 1)
			{
				SortRange(_First, j + 1, _Ideal, _Pred);
				_First = upper;
				_Count -= j + 1;
			}
			else
			{
				SortRange(upper, _Count - j - 1, _Ideal, _Pred);
				_Count = j + 1;
			}
		}
		if (32 < _Count)
		{
			for (int hole = _Count / 2; 0 < hole; )
			{
				hole--;
				SiftDownHole(_First, hole, _Count, SequenceIterator.op_Addition(ref _First, hole).get_ref(), _Pred);
			}
			for (int bottom = _Count - 1; 0 < bottom; bottom--)
			{
				SequenceIterator last = SequenceIterator.op_Addition(ref _First, bottom);
				AdjustHeapFromFirst(_First, last, last, last.get_ref(), _Pred);
			}
		}
	}

	/// <summary>
	/// Moves the hole at _Hole down to the bottom of the heap [0, _Bottom), each time taking the
	/// larger child up, then lets PushHeap place _Val on the way back toward _Hole.
	/// </summary>
	internal static void SiftDownHole(SequenceIterator _First, int _Hole, int _Bottom, PropertySorter.PosPtr _Val, PropertySorter _Pred)
	{
		int top = _Hole;
		int child = 2 * _Hole + 2;
		for (; child < _Bottom; child = 2 * child + 2)
		{
			SequenceIterator right = SequenceIterator.op_Addition(ref _First, child);
			SequenceIterator left = SequenceIterator.op_Addition(ref _First, child - 1);
			if (_Pred.op_FunctionCall(ref right.get_ref(), ref left.get_ref()))
			{
				child--;
			}
			SequenceIterator.op_Addition(ref _First, _Hole).get_ref() = SequenceIterator.op_Addition(ref _First, child).get_ref();
			_Hole = child;
		}
		if (child == _Bottom)
		{
			// Only a left child is left at the bottom.
			SequenceIterator.op_Addition(ref _First, _Hole).get_ref() = SequenceIterator.op_Addition(ref _First, _Bottom - 1).get_ref();
			_Hole = _Bottom - 1;
		}
		PushHeap(_First, _Hole, top, _Val, _Pred);
	}

	internal static void SwapElements(SequenceIterator _Left, SequenceIterator _Right)
	{
		SwapPositions(ref _Left.get_ref(), ref _Right.get_ref());
	}
}
