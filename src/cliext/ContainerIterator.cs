/*
 * A random-access iterator over an impl.SequenceContainer of PosPtr values, for use by STL/CLR
 * generic algorithms. It holds only the container and an integer offset, so it is copied by value.
 * Moves are checked with valid_bias before the offset changes: an invalid target throws
 * InvalidOperationException and leaves the iterator where it was. Equality, distance and ordering
 * need both iterators on the same container, otherwise they throw ArgumentException. Elements are
 * returned by reference through at(), so algorithms can write through get_cref and the indexer.
 * The output interface's get_ref throws instead.
 */
using System;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
    internal struct ContainerIterator
        : IRandomAccessIterator<Bradeto.PropertySorter.PosPtr>
    {
        internal impl.SequenceContainer _Mycont;
        /// <summary>
        /// The offset is the container index that all comparisons and element access use.
        /// </summary>
        internal int _Myoffset;

        public ContainerIterator(impl.SequenceContainer _Cont, int _Offset)
        {
            _Mycont = _Cont;
            _Myoffset = _Offset;
        }

        public int get_bias()
        {   // get bias offset in container
            return (_Myoffset);
        }

        public object get_node()
        {   // get pointer to node
            // There is no node, so equal_to treats another iterator as equal only if it also
            // reports a null node.
            return (null);
        }

        public bool valid()
        {   // test if iterator valid
            // A default-constructed iterator has no container and is reported invalid.
            return _Mycont != null && _Mycont.valid_bias(_Myoffset);
        }

        public object container()
        {   // return generic container
            return (_Mycont);
        }

        public void next()
        {   // increment iterator
            int _Bias = _Myoffset + 1;
            // For example, at offset 3 a call to move(-5) computes bias -2. If valid_bias rejects
            // it, the call throws and the offset stays 3.
            if (!_Mycont.valid_bias(_Bias))
                throw new InvalidOperationException();
            _Myoffset = _Bias;
        }

        public bool equal_to(IInputIterator<Bradeto.PropertySorter.PosPtr> _Right)
        {   // test for iterator equality
            impl.SequenceContainer _Cont = _Mycont;
            // The containers are compared by reference, not by content.
            if (_Cont != null && _Cont == _Right.container())
                return (_Myoffset == _Right.get_bias() && _Right.get_node() == null);
            else
                throw new ArgumentException();
        }

        public ref Bradeto.PropertySorter.PosPtr get_cref()
        {   // return reference to offset in container
            // The result is a writable reference into the container, despite the getter's name.
            return ref _Mycont.at(_Myoffset);
        }

        ref Bradeto.PropertySorter.PosPtr IOutputIterator<Bradeto.PropertySorter.PosPtr>.get_ref()
        {
            throw new InvalidOperationException();
        }

        public void prev()
        {   // decrement iterator
            int _Bias = _Myoffset - 1;
            if (!_Mycont.valid_bias(_Bias))
                throw new InvalidOperationException();
            _Myoffset = _Bias;
        }

        public int move(int _Offset)
        {   // increment iterator by offset
            int _Bias = _Myoffset + _Offset;
            if (!_Mycont.valid_bias(_Bias))
                throw new InvalidOperationException();
            _Myoffset = _Bias;
            return (_Bias);
        }

        public int distance(IRandomAccessIterator<Bradeto.PropertySorter.PosPtr> _Right)
        {   // find distance between iterators
            impl.SequenceContainer _Cont = _Mycont;
            if (_Cont != null && _Cont == _Right.container())
                return (_Myoffset - _Right.get_bias());
            else
                throw new ArgumentException();
        }

        public bool less_than(IRandomAccessIterator<Bradeto.PropertySorter.PosPtr> _Right)
        {   // test for iterator smaller than
            impl.SequenceContainer _Cont = _Mycont;
            if (_Cont != null && _Cont == _Right.container())
                return (_Myoffset < _Right.get_bias());
            else
                throw new ArgumentException();
        }

        public static ref Bradeto.PropertySorter.PosPtr op_PointerDereference(ref ContainerIterator _Left)
        {   // return reference
            return ref _Left.get_cref();
        }

        public ref Bradeto.PropertySorter.PosPtr this[int _Pos]
        {
            get
            {   // return reference to element _Pos
                // Adding to the copy leaves this iterator unmoved. For example, from offset 4, [2]
                // returns the element at 6, or throws if 6 is not valid.
                ContainerIterator _Tmp = this + _Pos;

                return ref _Tmp._Mycont.at(_Tmp._Myoffset);
            }
        }

        public static ContainerIterator operator +(ContainerIterator _Left, int _Right)
        {   // return iterator + integer
            // _Left is passed by value, so only the copy moves.
            ContainerIterator _Tmp = _Left;

            _Tmp.move(_Right);
            return (_Tmp);
        }
    }
}
