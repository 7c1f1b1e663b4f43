/*
 * Base property descriptor whose value type is given at construction instead of being read from a
 * member. It is always writable, never resettable and always serialized. Asking for ComponentType
 * or ResetValue throws InvalidOperationException. Subclasses supply GetValue and SetValue.
 */
using System;
using System.ComponentModel;

namespace Bradeto
{
    abstract class SimplePropertyDescriptor : PropertyDescriptor
    {
        public Type DescribedType;

        /// <summary>
        /// The base gets a null attribute array, so the descriptor carries no attributes.
        /// </summary>
        public SimplePropertyDescriptor(string Name,Type PropType) : base(Name,null)
        {
            DescribedType = PropType;
        }
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get
            {
                // No owning type is recorded, so any consumer that asks for ComponentType gets an
                // exception.
                throw new InvalidOperationException();
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return DescribedType;
            }
        }

        public override void ResetValue(object component)
        {
            throw new InvalidOperationException();

        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }
    }
}
