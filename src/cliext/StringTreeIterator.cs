using System;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
	// iterator
internal struct StringTreeIterator
	: Microsoft.VisualC.StlClr.Generic.IBidirectionalIterator<System.String>
	{	// iterator over tree nodes
	/// <summary>
	/// A null node makes the iterator invalid: container() then returns null.
	/// </summary>
	internal impl.StringTreeNode _Mynode;

	public StringTreeIterator(ContainerBidirectionalIterator<System.String> _Right)
		{	// construct from _Right
		// Only the node is copied; the bias of _Right is ignored.
		_Mynode = (impl.StringTreeNode)_Right.get_node();
		}

	public StringTreeIterator(impl.StringTreeNode _Node)
		{	// construct from _Node
		_Mynode = _Node;
		}

	public static implicit operator ContainerBidirectionalIterator<System.String>(StringTreeIterator _Left)
		{	// convert to generic iterator
		return (new ContainerBidirectionalIterator<System.String>(_Left._Mynode));
		}

	public int bias
		{
		get
			{	// get bias
			return (0);
			}
		}

	public Object node
		{
		get
			{	// get current node
			return (_Mynode);
			}
		}

	public bool valid()
		{	// test if iterator is valid
		return (container() != null);
		}

	public Object container()
		{	// get container pointer
		return (_Mynode == null ? null : _Mynode.container());
		}

	public void next()
		{	// increment
		// Stepping past the end throws in StringTreeNode.next_node.
		_Mynode = _Mynode.next_node();
		}

	/// <summary>
	/// Iterators from different containers, or ones that are invalid, cannot be compared; such a
	/// comparison throws rather than returning false.
	/// </summary>
	public bool equal_to(ref StringTreeIterator _Right)
		{	// test for iterator equality
		if (container() != null && container() == _Right.container())
			return (_Mynode == _Right._Mynode);
		else
			throw (new ArgumentException());
		}

	public bool equal_to(IInputIterator<System.String> _Right)
		{	// test for iterator equality
		if (container() != null && container() == _Right.container())
			return (0 == _Right.get_bias() && _Mynode == _Right.get_node());
		else
			throw (new ArgumentException());
		}

	public ref System.String cref
		{
		get
			{	// get reference to object
			return ref _Mynode._Value;
			}
		}

	public ref System.String @ref
		{
		get
			{	// get reference to object
			return ref _Mynode._Value;
			}
		}

	public void prev()
		{	// decrement
		_Mynode = _Mynode.prev_node();
		}

	/// <summary>
	/// Because this goes through equal_to, == and != throw for iterators from different containers.
	/// </summary>
	public static bool operator ==(StringTreeIterator _Left, StringTreeIterator _Right)
		{	// test for iterator equality
		return (_Left.equal_to(ref _Right));
		}

	public static bool operator !=(StringTreeIterator _Left, StringTreeIterator _Right)
		{	// test for iterator inequality
		return (!_Left.equal_to(ref _Right));
		}

	// IBaseIterator<String>::get_bias
	int IBaseIterator<System.String>.get_bias()
		{
			{	// get bias
			return (0);
			}
		}

	// IBaseIterator<String>::get_node
	Object IBaseIterator<System.String>.get_node()
		{
			{	// get current node
			return (_Mynode);
			}
		}

	// IBaseIterator<String>::valid
	bool IBaseIterator<System.String>.valid()
		{	// test if iterator is valid
		return (valid());
		}

	// IBaseIterator<String>::container
	Object IBaseIterator<System.String>.container()
		{	// get container pointer
		return (container());
		}

	// IBaseIterator<String>::next
	void IBaseIterator<System.String>.next()
		{	// increment
		next();
		}

	// IInputIterator<String>::equal_to
	bool IInputIterator<System.String>.equal_to(IInputIterator<System.String> _Right)
		{	// test for iterator equality
		return (equal_to(_Right));
		}

	// IInputIterator<String>::get_cref
	ref System.String IInputIterator<System.String>.get_cref()
		{
			{	// get reference to object
			return ref cref;
			}
		}

	// IOutputIterator<String>::get_ref
	ref System.String IOutputIterator<System.String>.get_ref()
		{
			{	// get reference to object
			return ref @ref;
			}
		}

	// IBidirectionalIterator<String>::prev
	void IBidirectionalIterator<System.String>.prev()
		{	// decrement
		prev();
		}
	}

	// const iterator
internal struct StringTreeConstIterator
	: Microsoft.VisualC.StlClr.Generic.IBidirectionalIterator<System.String>
	{	// const iterator over tree nodes
	internal impl.StringTreeNode _Mynode;

	public StringTreeConstIterator(impl.StringTreeNode _Node)
		{	// construct from _Node
		_Mynode = _Node;
		}

	public int bias
		{
		get
			{	// get bias
			return (0);
			}
		}

	public Object node
		{
		get
			{	// get current node
			return (_Mynode);
			}
		}

	public bool valid()
		{	// test if iterator is valid
		return (container() != null);
		}

	public Object container()
		{	// get container pointer
		return (_Mynode == null ? null : _Mynode.container());
		}

	public void next()
		{	// increment
		_Mynode = _Mynode.next_node();
		}

	public bool equal_to(IInputIterator<System.String> _Right)
		{	// test for iterator equality
		if (container() != null && container() == _Right.container())
			return (0 == _Right.get_bias() && _Mynode == _Right.get_node());
		else
			throw (new ArgumentException());
		}

	public ref System.String cref
		{
		get
			{	// get reference to object
			return ref _Mynode._Value;
			}
		}

	public void prev()
		{	// decrement
		_Mynode = _Mynode.prev_node();
		}

	// IBaseIterator<String>::get_bias
	int IBaseIterator<System.String>.get_bias()
		{
			{	// get bias
			return (0);
			}
		}

	// IBaseIterator<String>::get_node
	Object IBaseIterator<System.String>.get_node()
		{
			{	// get current node
			return (_Mynode);
			}
		}

	// IBaseIterator<String>::valid
	bool IBaseIterator<System.String>.valid()
		{	// test if iterator is valid
		return (valid());
		}

	// IBaseIterator<String>::container
	Object IBaseIterator<System.String>.container()
		{	// get container pointer
		return (container());
		}

	// IBaseIterator<String>::next
	void IBaseIterator<System.String>.next()
		{	// increment
		next();
		}

	// IInputIterator<String>::equal_to
	bool IInputIterator<System.String>.equal_to(IInputIterator<System.String> _Right)
		{	// test for iterator equality
		return (equal_to(_Right));
		}

	// IInputIterator<String>::get_cref
	ref System.String IInputIterator<System.String>.get_cref()
		{
			{	// get reference to object
			return ref cref;
			}
		}

	// IOutputIterator<String>::get_ref
	ref System.String IOutputIterator<System.String>.get_ref()
		{
		// Writing through a const iterator always throws.
			{	// writing through a const iterator is not allowed
			throw (new InvalidOperationException());
			}
		}

	// IBidirectionalIterator<String>::prev
	void IBidirectionalIterator<System.String>.prev()
		{	// decrement
		prev();
		}
	}
}
