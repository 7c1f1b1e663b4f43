/*
 * Holds the definition of one list property and builds the matching property descriptor from it.
 * PropertyData carries the name, description, column type, index, order and an extra value.
 * PropertyListItemDescriptor pairs that data with a PropertyListDescriptor made from the index,
 * name and value type, and rebuilds it whenever the data is replaced or deserialized. Only the
 * data is written when serializing. The value helpers support just the string, integer and double
 * kinds; any other kind throws InvalidOperationException, including at construction.
 */
using System;
using System.Runtime.Serialization;

namespace Bradeto
{
    [Serializable]
    class PropertyData
    {
        public String     Name;
        public String     Descr;
        public ColumnEnum eType;
        public int        iInd;
        public int        iOrd;
        public object     XData;
        /// <summary>
        /// The copy is shallow: XData is copied as a reference when it holds a reference type.
        /// </summary>
        public PropertyData(PropertyData D)
        {
            Name  = D.Name;
            Descr = D.Descr;
            eType = D.eType;
            iInd  = D.iInd;
            iOrd  = D.iOrd;
            XData = D.XData;
        }

        public PropertyData(string Name, string Descr, ColumnEnum eType, int iInd, int iOrd, object XData)
        {
            this.Name=Name;
            this.Descr=Descr;
            this.eType=eType;
            this.iInd=iInd;
            this.iOrd=iOrd;
            this.XData=XData;
        }
    }

    [Serializable]
    class PropertyListItemDescriptor : ISerializable
    {
        public PropertyData              m_Data;
        public PropertyListDescriptor     m_Descr;

        protected PropertyListItemDescriptor(SerializationInfo Info, StreamingContext Ctx)
        {
            PropertyData pd = (PropertyData)Info.GetValue("Data", typeof(PropertyData));
            m_Data = pd;
            // The descriptor is not stored in the stream. It is rebuilt from the data so its
            // index, name and type match.
            m_Descr = new PropertyListDescriptor(pd.iInd, pd.Name, GetValueType(pd.eType));
        }

        public PropertyListItemDescriptor(PropertyData D)
        {
            m_Data = D;
            m_Descr = new PropertyListDescriptor(D.iInd, D.Name, GetValueType(D.eType));
        }

        public PropertyData GetData()
        {
            return m_Data;
        }

        public void SetData(PropertyData D)
        {
            m_Data = D;
            // D itself is kept, not a copy, so later changes the caller makes to D show up here.
            // The new descriptor replaces the old one.
            m_Descr = new PropertyListDescriptor(D.iInd, D.Name, GetValueType(D.eType));
        }

        public void MoveRight()
        {
            // The order, the data index and the descriptor's index change together so the
            // descriptor keeps reading the slot the data names. For example, iInd 2 becomes 3 in
            // both.
            m_Data.iOrd++;
            m_Data.iInd++;
            m_Descr.iIndex++;
        }

        public void MoveLeft()
        {
            m_Data.iOrd--;
            m_Data.iInd--;
            m_Descr.iIndex--;
        }


        public PropertyListDescriptor GetDescr()
        {
            return m_Descr;
        }

        public virtual void  GetObjectData(SerializationInfo Info, StreamingContext context)
        {
            Info.AddValue("Data", m_Data, m_Data.GetType());
        }

        /// <summary>
        /// Gives the empty default for the column kind: "" for a string, 0 for an integer and 0.0
        /// for a double.
        /// </summary>
        public object CreateValue()
        {
            object Val;
            switch (m_Data.eType)
            {
                case ColumnEnum.kString:
                    Val = "";
                    break;
                case ColumnEnum.Integer:
                    Val = 0;
                    break;
                case ColumnEnum.kDouble:
                    Val = 0.0;
                    break;
                default:
                    throw new InvalidOperationException();
            }
            return Val;

        }

        public static Type GetValueType(ColumnEnum eType)
        {
            Type T;
            switch (eType)
            {
                case ColumnEnum.kString:
                    T = typeof(String);
                    break;
                case ColumnEnum.Integer:
                    T = typeof(Int32);
                    break;
                case ColumnEnum.kDouble:
                    T = typeof(double);
                    break;
                default:
                    throw new InvalidOperationException();
            }
            return T;

        }

        public Type GetValueType()
        {
            return GetValueType(m_Data.eType);

        }

        /// <summary>
        /// The input is converted through its ToString text. When parsing fails, the default from
        /// CreateValue is kept. For an integer column, "12" gives 12, while "abc" and "1.5" both
        /// give 0. Double.Parse uses the current culture's number format.
        /// </summary>
        public object ConvertValue(object Obj)
        {
            object Val = CreateValue();
            switch (m_Data.eType)
            {
                case ColumnEnum.kString:
                    Val = Obj.ToString();
                    break;
                case ColumnEnum.Integer:
                    try
                    {
                        Val = Int32.Parse(Obj.ToString());
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case ColumnEnum.kDouble:
                    try
                    {
                        Val = Double.Parse(Obj.ToString());
                    }
                    catch (Exception)
                    {
                    }
                    break;
                default:
                    throw new InvalidOperationException();
            }
            return Val;
        }
    }
}
