/*
 * Exposes one numbered slot of an IPropertyList object as a property. Reads and writes go through
 * GetPropertyList and SetPropertyList with the stored index instead of a real member.
 */
using System;

namespace Bradeto
{
    class PropertyListDescriptor : SimplePropertyDescriptor
    {
        /// <summary>
        /// Public so that the item descriptor can shift it when the column moves.
        /// </summary>
        public int iIndex;
         

        public PropertyListDescriptor(int i,string Name,Type PropType) : base(Name, PropType)
        {
            iIndex = i;
        }

        public override object GetValue(object Obj)
        {
            return ((IPropertyList)Obj).GetPropertyList(iIndex);
        }

        public override void SetValue(object Obj, object NewVal)
        {
            ((IPropertyList)Obj).SetPropertyList(iIndex, NewVal);
        }
    }
}
