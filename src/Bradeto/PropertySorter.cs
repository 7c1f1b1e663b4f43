/*
 * Sorts an IList in place by the values of one property, keeping equal items in their original
 * order. DoSort copies each item with its original position into a SequenceContainer,
 * Module1.SortRange orders them using this class as the less-than comparer, and the items are then
 * written back into the list.
 */
using cliext;
using cliext.impl;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bradeto
{
    class PropertySorter
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct PosPtr
        {
            public int iPos;
            public Object Ptr;
            [SpecialName]
            public bool op_Equality(ref PosPtr y)
            {
                return iPos == y.iPos;
            }
        }
        private PropertyDescriptor m_Prop;
        public static void DoSort(IList Items, PropertyDescriptor SortProperty)
        {
            using (SequenceContainer Seq = new SequenceContainer(Items.Count))
            {
                int iPos = 0;
                foreach (Object Item in Items)
                {
                    PosPtr Rec;
                    Rec.iPos = iPos;
                    Rec.Ptr = Item;
                    Seq[iPos] = Rec;
                    iPos++;
                }

                PropertySorter Sorter = new PropertySorter(SortProperty);
                SequenceIterator itEnd;
                SequenceIterator itBegin;

                itEnd = Seq.make_iterator(Seq._Mysize);
                itBegin = Seq.make_iterator(0);
                // The comparer handed to SortRange is a copy made by the copy constructor and
                // holds the same PropertyDescriptor.
                Module1.SortRange(itBegin, itEnd, new PropertySorter(Sorter));

                int iSize = Seq._Mysize;
                for (iPos = 0; iPos < iSize; iPos++)
                {
                    Items[iPos] = Seq[iPos].Ptr;
                }
            }
        }
        /// <summary>
        /// Less-than test: IComparable values are compared directly, other values by their ToString
        /// text. On a tie, the original positions decide; for example, positions 5 and 2 give 3, so
        /// this returns false and item 2 stays first.
        /// </summary>
        [SpecialName]
        public bool op_FunctionCall(ref PosPtr ObjX, ref PosPtr ObjY)
        {
            Object ValX = m_Prop.GetValue(ObjX.Ptr);
            Object ValY = m_Prop.GetValue(ObjY.Ptr);
            int iRet;
            if (ValX is IComparable)
            {
                IComparable CmpX = (IComparable)ValX;

                iRet = CmpX.CompareTo(ValY);
            }
            else
            {
                String ValXs = ValX.ToString();
                String ValYs = ValY.ToString();
                iRet = ((IComparable)ValXs).CompareTo(ValYs);
            }
            if (iRet == 0)
            {
                iRet = ObjX.iPos - ObjY.iPos;
            }
            return iRet < 0;
        }
        public PropertySorter(PropertySorter Src)
        {
            m_Prop = Src.m_Prop;
        }
        public PropertySorter(PropertyDescriptor SortProperty)
        {
            m_Prop = SortProperty;
        }
    }
}
