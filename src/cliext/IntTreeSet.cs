namespace cliext
{
	// represents a set of int values
	internal class IntTreeSet : impl.IntTreeSetBase
	{
		public IntTreeSet(IntTreeSet _Right)
			: base(_Right)
		{	// copy _Right
		}

		public IntTreeSet()
		{	// construct empty set
		}

		/// <summary>
		/// Clone goes through the copy constructor, so the result has the IntTreeSet type.
		/// </summary>
		public override object Clone()
		{	// make a clone of object
			return new IntTreeSet(this);
		}
	}
}
