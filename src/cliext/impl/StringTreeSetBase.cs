using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
namespace impl
{
	// multiset of strings (base class)
internal class StringTreeSetBase : StringTreeSet
{
	/// <summary>
	/// Copies are made through the StringTreeSet copy constructor.
	/// </summary>
	public StringTreeSetBase(StringTreeSetBase _Right)
		: base(_Right)
		{	// construct from {multiset} _Right
		}

	public StringTreeSetBase()
		{	// construct empty {set}
		}
}
}
}
