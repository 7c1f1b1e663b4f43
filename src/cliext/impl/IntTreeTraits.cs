using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
namespace impl
{
	// comparator traits for {set}
internal abstract class IntTreeTraits : Tree<IntTreeNode, int, int>
	{	// functions and comparator for {set}
	/// <summary>
	/// The comparator works on int keys, not strings.
	/// </summary>
	public IntTreeTraits(BinaryDelegate<int, int, bool> _Pred)
		{	// construct with comparator
		comp = _Pred;
		// _Multi false means duplicates are rejected as a set does, even though subclasses are
		// described as multisets.
		_Multi = false;
		}

	public IntTreeTraits()
		{	// construct with defaults
		// The default ordering comes from Module1.IsLessThan.
		comp = new BinaryDelegate<int, int, bool>(Module1.IsLessThan);
		_Multi = false;
		}

	public BinaryDelegate<int, int, bool> key_comp()
		{	// get value comparator
		return (comp);
		}

	public BinaryDelegate<int, int, bool> value_comp()
		{	// get value comparator
		return (comp);
		}

	public static int get_key(ref int _Val)
		{	// extract key from value_type
		return (_Val);
		}

	public static void unmake_value(ref int _Val)
		{	// no-op
		}

// data members
	internal BinaryDelegate<int, int, bool> comp;	// the value comparator object
	internal bool _Multi;	// true for multiset, false for set
	}
}
}
