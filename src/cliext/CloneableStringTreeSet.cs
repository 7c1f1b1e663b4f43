using System;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
	// multiset of strings (wrapper class)
internal class CloneableStringTreeSet :
	impl.StringTreeSetBase
{
	public CloneableStringTreeSet(CloneableStringTreeSet _Right)
		: base(_Right)
		{	// construct from {multiset} _Right
		}

	public CloneableStringTreeSet()
		{	// construct empty {set}
		}

	/// <summary>
	/// The copy goes through the base copy constructor, so it gets its own tree with the same
	/// contents.
	/// </summary>
	public override Object Clone()
		{
		return (new CloneableStringTreeSet(this));
		}
	}
}
