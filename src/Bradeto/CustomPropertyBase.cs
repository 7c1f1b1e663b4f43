/*
 * Lets type-descriptor consumers ask the object itself for its metadata. It reports no class name,
 * component name, converter, editor, defaults, attributes or events, and names itself as the owner
 * of every property. Its property list is the reflected property set of the runtime type. Each
 * member is virtual so a subclass can report something else.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Bradeto
{
    [Serializable]
    class CustomPropertyBase : BradetoProfileBase,ICustomTypeDescriptor
    {
        public virtual String GetClassName()
        {
            return null;
        }
        public virtual String GetComponentName()
        {
            return null;
        }
        public virtual TypeConverter GetConverter()
        {
            return null;
        }
        public virtual EventDescriptor GetDefaultEvent()
        {
            return null;
        }
        public virtual PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }
        public virtual Object GetEditor(Type editorBaseType)
        {
            return null;
        }
        public virtual Object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        public virtual AttributeCollection GetAttributes()
        {


            // A null array gives an empty collection, not a null result.
            return new AttributeCollection(null);
        }
        public virtual EventDescriptorCollection GetEvents(Attribute[] A)
        {
            return new EventDescriptorCollection(null);
        }

        public virtual EventDescriptorCollection GetEvents()
        {
            return new EventDescriptorCollection(null);
        }

        public virtual PropertyDescriptorCollection GetProperties()
        {
            System.Collections.Generic.List<PropertyDescriptor> P
                       = new System.Collections.Generic.List<PropertyDescriptor>();
            // The lookup uses the Type rather than this instance, so TypeDescriptor reflects the
            // class instead of calling back into this GetProperties.
            foreach (PropertyDescriptor d in TypeDescriptor.GetProperties(this.GetType()))
            {
                P.Add(d);
            }

            return new PropertyDescriptorCollection(P.ToArray());
        }


        /// <summary>
        /// The attribute filter is ignored, so a filtered request gets the same full list.
        /// </summary>
        public virtual PropertyDescriptorCollection GetProperties(Attribute[] A)
        {
            return GetProperties();
        }



    }
}
