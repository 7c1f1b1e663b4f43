namespace cliext
{
    [System.Reflection.DefaultMember("Item")]
    internal class CloneableTreeMap : cliext.impl.TreeMap
    {	// wrap std::map<key-handle, int>
        public CloneableTreeMap(CloneableTreeMap _Right)
            : base(_Right)
        {	// construct by copying _Right
        }

        public CloneableTreeMap()
        {	// construct empty wrapper
        }

        public override object Clone()
        {	// clone the object
            // The copy holds the same ProfileKey references as this map, so the profiles are
            // shared and not cloned.
            return (new CloneableTreeMap(this));
        }
    }
}
