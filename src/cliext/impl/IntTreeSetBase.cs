/*
 * Adds nothing to IntTreeCollection; both constructors just forward to it.
 */
namespace cliext.impl
{
	internal class IntTreeSetBase : IntTreeCollection
	{
		public IntTreeSetBase(IntTreeSetBase _Right)
			: base(_Right)
		{	// construct from other
		}

		public IntTreeSetBase()
		{	// construct
		}
	}
}
