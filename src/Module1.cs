/*
 * Provides low-level helpers behind a native MFC user interface. They cover heap-sort steps over
 * PosPtr values ordered by a PropertySorter, ownership of BSTR, VARIANT and SAFEARRAY values,
 * GCHandle slots that let native structs reach managed objects, and thin wrappers that send Win32
 * messages to a control's window handle. Native objects are reached through fixed byte offsets, so
 * an offset used by one helper must match the one its partner uses; for example, a dialog's
 * data-exchange binding and its enable logic both name the same control by the same offset. A slot
 * must be allocated before its target is set or read, and after being freed it holds zero.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ATL;
using cliext;
using Microsoft.VisualC.StlClr.Generic;
using NativeStd;
using Bradeto;

internal partial class Module1
{
	/// <summary>
	/// Orders the three positions so that, under _Pred, first &lt;= mid &lt;= last. It does this
	/// with three compare-and-swaps: first against mid, then mid against last, then first against
	/// mid again, because the second swap can move a smaller value into mid. Example with values 3,
	/// 1, 2: the first step gives 1, 3, 2, the second gives 1, 2, 3, and the third leaves it
	/// unchanged.
	/// </summary>
	internal static void MedianOfThree(SequenceIterator _First, SequenceIterator _Mid, SequenceIterator _Last, PropertySorter _Pred)
	{
		ref PropertySorter.PosPtr firstValue = ref _First.get_ref();
		ref PropertySorter.PosPtr midValue = ref _Mid.get_ref();
		// The references are re-read after each swap because SwapElements changes what the
		// iterators point at.
		if (_Pred.op_FunctionCall(ref midValue, ref firstValue))
		{
			SwapElements(_Mid, _First);
		}
		ref PropertySorter.PosPtr midValue2 = ref _Mid.get_ref();
		ref PropertySorter.PosPtr lastValue = ref _Last.get_ref();
		if (_Pred.op_FunctionCall(ref lastValue, ref midValue2))
		{
			SwapElements(_Last, _Mid);
		}
		ref PropertySorter.PosPtr firstValue2 = ref _First.get_ref();
		ref PropertySorter.PosPtr midValue3 = ref _Mid.get_ref();
		if (_Pred.op_FunctionCall(ref midValue3, ref firstValue2))
		{
			SwapElements(_Mid, _First);
		}
	}

	/// <summary>
	/// Swaps the two referenced PosPtr values through a temporary copy.
	/// </summary>
	internal static void SwapPositions(ref PropertySorter.PosPtr _Left, ref PropertySorter.PosPtr _Right)
	{
		PropertySorter.PosPtr posPtr = _Left;
		_Left = _Right;
		_Right = posPtr;
	}

	/// <summary>
	/// Sift-up step of a binary heap stored from _First. The value _Val climbs from index _Hole
	/// toward _Top while its parent compares less than it, so the root ends up holding the greatest
	/// element under _Pred.
	/// </summary>
	internal static void PushHeap(SequenceIterator _First, int _Hole, int _Top, PropertySorter.PosPtr _Val, PropertySorter _Pred)
	{
		// For an element at index i, the parent is at (i - 1) / 2. Example: hole 5 has parent 2,
		// and 2 has parent 0.
		int parentIndex = (_Hole - 1) / 2;
		if (_Top < _Hole)
		{
			do
			{
				SequenceIterator parent = SequenceIterator.op_Addition(ref _First, parentIndex);
				ref PropertySorter.PosPtr parentValue = ref parent.get_ref();
				// Stops as soon as the parent is not less than _Val, because the heap order then
				// already holds above this point.
				if (!_Pred.op_FunctionCall(ref parentValue, ref _Val))
				{
					break;
				}
				SequenceIterator source = SequenceIterator.op_Addition(ref _First, parentIndex);
				SequenceIterator target = SequenceIterator.op_Addition(ref _First, _Hole);
				ref PropertySorter.PosPtr sourceValue = ref source.get_ref();
				// Moves the parent down into the hole instead of swapping, so _Val is written only
				// once at the end.
				target.get_ref() = sourceValue;
				_Hole = parentIndex;
				parentIndex = (parentIndex - 1) / 2;
			}
			while (_Top < _Hole);
		}
		// Fills the final hole with _Val. If _Hole was never above _Top, the loop is skipped and
		// _Val is written at the starting hole.
		SequenceIterator hole = SequenceIterator.op_Addition(ref _First, _Hole);
		hole.get_ref() = _Val;
	}

	/// <summary>
	/// Pop step of a heap sort. It copies the current root (*_First) into _Dest, then sifts _Val
	/// down from index 0 across the range from _First to _Last, so the heap stays valid without its
	/// old top.
	/// </summary>
	internal static void AdjustHeapFromFirst(SequenceIterator _First, SequenceIterator _Last, SequenceIterator _Dest, PropertySorter.PosPtr _Val, PropertySorter _Pred)
	{
		ref PropertySorter.PosPtr firstValue = ref _First.get_ref();
		_Dest.get_ref() = firstValue;
		PropertySorter other = new PropertySorter(_Pred);
		IRandomAccessIterator<PropertySorter.PosPtr> start = (IRandomAccessIterator<PropertySorter.PosPtr>)(object)_First;
		// The distance from _First to _Last is the heap size that SiftDownHole may use.
		int count = _Last.distance(start);
		SiftDownHole(_First, 0, count, _Val, other);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool WideStringsEqual(StringBuffer* str1, StringBuffer* str2)
	{
		// Reports equality only when CompareStrings returns 0 for the two buffers.
		return CompareStrings(str1, GetStringPointer((ConstCharBuffer*)str2)) == 0;
	}

	/// <summary>
	/// Initialises the destination before VariantCopy, which clears the destination first and
	/// therefore needs a valid VARIANT there. A negative HRESULT from the copy is raised as a COM
	/// error instead of being returned.
	/// </summary>
	[SpecialName]
	internal unsafe static _variant_t* CopyVariant(_variant_t* variant, _variant_t* varSrc)
	{
		VariantInit((tagVARIANT*)variant);
		int hr = VariantCopy((tagVARIANT*)variant, (tagVARIANT*)varSrc);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
		return variant;
	}

	internal unsafe static void ClearVariant(_variant_t* variant)
	{
		// Releases whatever the VARIANT owns (a BSTR, an interface reference and so on) through
		// VariantClear.
		VariantClear((tagVARIANT*)variant);
	}

	internal unsafe static _variant_t* InitVariant(_variant_t* variant)
	{
		VariantInit((tagVARIANT*)variant);
		return variant;
	}

	/// <summary>
	/// Replaces the BSTR held in the first word of bstr with a copy of pSrc. When pSrc is already
	/// the held pointer, nothing is done; freeing it first would leave nothing valid to copy from.
	/// </summary>
	internal unsafe static CComBSTR* AssignBstrFromWide(CComBSTR* bstr, char* pSrc)
	{
		uint current = *(uint*)bstr;
		if (pSrc != (char*)current)
		{
			// The old string is freed before the new one is allocated. If the allocation then
			// fails, the slot holds null before the out-of-memory error is raised.
			SysFreeString(current);
			if (pSrc != null)
			{
				char* copy = SysAllocString(pSrc);
				*(char**)bstr = copy;
				if (copy == null)
				{
					// -2147024882 is E_OUTOFMEMORY, which ThrowIfFailed turns into an MFC memory
					// exception.
					ThrowIfFailed(-2147024882);
				}
			}
			else
			{
				*(char**)bstr = null;
			}
		}
		return bstr;
	}

	/// <summary>
	/// Frees the current BSTR unconditionally, then stores the wide conversion of an ANSI string. A
	/// null pSrc leaves the slot null without raising an error; a failed conversion of non-null
	/// input raises out-of-memory.
	/// </summary>
	internal unsafe static CComBSTR* AssignBstrFromAnsi(CComBSTR* bstr, sbyte* pSrc)
	{
		SysFreeString(*(uint*)bstr);
		char* copy = A2WBSTR(pSrc, -1);
		*(char**)bstr = copy;
		if (copy == null && pSrc != null)
		{
			ThrowIfFailed(-2147024882);
		}
		return bstr;
	}

	internal unsafe static int GetFontLogFont(CFont* font, tagLOGFONTW* pLogFont)
	{
		// GetObjectW fills a LOGFONTW (92 bytes) from the font handle kept at offset 4 of the
		// CFont.
		return GetObjectW(*(IntPtr*)((byte*)font + 4L), 92, (void*)pLogFont);
	}

	internal unsafe static int CreateFontFromLogFont(CFont* font, tagLOGFONTW* lpLogFont)
	{
		// Creates an HFONT from the LOGFONT and attaches it to the CFont object; the attach result
		// is returned.
		return AttachGdiObject((CGdiObject*)font, (void*)CreateFontIndirectW(lpLogFont));
	}

	/// <summary>
	/// Maps E_OUTOFMEMORY to an MFC memory exception and every other HRESULT to an OLE exception,
	/// so this helper never returns normally.
	/// </summary>
	internal static void ThrowIfFailed(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	/// <summary>
	/// Walks up the parent chain, starting from pWnd's parent rather than pWnd itself, and returns
	/// the first ancestor that IsKindOfClass matches with pCls. It returns null when no ancestor
	/// matches.
	/// </summary>
	internal unsafe static CWnd* FindParentOfType(CRuntimeClass* pCls, CWnd* pWnd)
	{
		CWnd* result = null;
		pWnd = GetParentWindow(pWnd);
		while (pWnd != null)
		{
			if (IsKindOfClass((CObject*)pWnd, pCls) != 0)
			{
				result = pWnd;
				break;
			}
			pWnd = GetParentWindow(pWnd);
		}
		return result;
	}

	/// <summary>
	/// Allocates 96 bytes and constructs a CPictureView in them. If the constructor throws, the raw
	/// memory is released through FreeAllocation before the exception is rethrown. A failed
	/// allocation yields null.
	/// </summary>
	internal unsafe static CObject* CreatePictureView()
	{
		CPictureView* ptr = (CPictureView*)@new(96u);
		try
		{
			if (ptr != null)
			{
				return (CObject*)ConstructPictureView(ptr);
			}
			return null;
		}
		catch
		{
			___CxxCallUnwindDelDtor((delegate*<void*, void>)(&FreeAllocation), (void*)ptr);
			throw;
		}
	}

	internal unsafe static CRuntimeClass* GetPictureViewRuntimeClass()
	{
		return GetPictureViewClass();
	}

	internal unsafe static void ExchangePictureViewData(CPictureView* view, CDataExchange* pDX)
	{
	}

	internal unsafe static AFX_MSGMAP* GetPictureViewMessageMap(CPictureView* view)
	{
		return GetPictureViewThisMessageMap();
	}

	/// <summary>
	/// Only hint value 9 causes a repaint. InvalidateRect marks the whole client area with erase,
	/// and UpdateWindow paints it at once instead of waiting for the message queue.
	/// </summary>
	internal unsafe static void RefreshOnHint(CPictureView* view, CView* pSender, int lHint, CObject* pHint)
	{
		if (lHint == 9)
		{
			InvalidateRect(*(IntPtr*)((byte*)view + 32), null, 1);
			UpdateWindow(*(IntPtr*)((byte*)view + 32));
		}
	}

	[DebuggerStepThrough]
	internal unsafe static HandleSlot* AllocHandleSlot(HandleSlot* slot)
	{
		// Allocates a normal GCHandle with no target and stores it in the slot's first word.
		// SetHandleImage and GetHandleImage later reuse that handle, and FreeHandleSlot releases
		// it.
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(IntPtr*)slot = handle;
		return slot;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeHandleSlot(HandleSlot* slot)
	{
		// Frees the GCHandle and zeroes the slot, so a stale value is not left behind.
		GCHandle handle = (GCHandle)(*(IntPtr*)slot);
		handle.Free();
		*(IntPtr*)slot = IntPtr.Zero;
	}

	[DebuggerStepThrough]
	internal unsafe static HandleSlot* SetHandleImage(HandleSlot* slot, Image t)
	{
		GCHandle handle = (GCHandle)(*(IntPtr*)slot);
		handle.Target = t;
		return slot;
	}

	internal unsafe static Image GetHandleImage(HandleSlot* slot)
	{
		GCHandle handle = (GCHandle)(*(IntPtr*)slot);
		// The cast throws if the handle's target is set but is not an Image, and returns null
		// while no target has been set.
		return (Image)handle.Target;
	}

	internal unsafe static UndoManager GetHandleUndoManager(UndoManagerSlot* slot)
	{
		GCHandle handle = (GCHandle)(*(IntPtr*)slot);
		return (UndoManager)handle.Target;
	}

	internal unsafe static GridCtlHandler GetHandleGridCtlHandler(GridHandlerSlot* slot)
	{
		GCHandle handle = (GCHandle)(*(IntPtr*)slot);
		return (GridCtlHandler)handle.Target;
	}

	internal unsafe static void InvalidateWindowErase(CWnd* wnd, int bErase)
	{
		// bErase is passed straight through as InvalidateRect's erase flag, with a null rect
		// meaning the whole client area.
		InvalidateRect(*(IntPtr*)((byte*)wnd + 32), null, bErase);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsWideStringLess(string _Left, string _Right)
	{
		// string.CompareTo is a culture-sensitive comparison, and a null _Left throws
		// NullReferenceException.
		return _Left.CompareTo(_Right) < 0;
	}

	[DebuggerStepThrough]
	internal unsafe static DbHandleSlot* SetHandleDbTarget(DbHandleSlot* slot, BradetoDbStdBase t)
	{
		GCHandle handle = (GCHandle)(*(IntPtr*)slot);
		handle.Target = t;
		return slot;
	}

	internal unsafe static void ReleaseArrayAccessor(ArrayAccessor* accessor)
	{
		ReleaseAccessorData(accessor);
	}

	internal unsafe static void ReleaseArrayAccessorWrapper(ArrayAccessorWrapper* wrapper)
	{
		ReleaseWrapperData(wrapper);
	}

	internal unsafe static SafeArrayHolder* AllocSafeArray(SafeArrayHolder* holder, int size)
	{
		CreateSafeArray(holder, size);
		return holder;
	}

	internal unsafe static void FreeSafeArray(SafeArrayHolder* holder)
	{
		CleanupSafeArray(holder);
	}

	internal unsafe static tagSAFEARRAY** UnaccessSafeArray(SafeArrayHolder* holder)
	{
		// The byte at offset 5 records that the array data is currently accessed. Unaccess is
		// called only when that byte is set, and the byte is then cleared, so repeated calls are
		// harmless. The pointer at offset 0 is what the caller receives.
		if (*(byte*)((byte*)holder + 5L) != 0)
		{
			SafeArrayUnaccessData(*(uint*)holder);
			*(sbyte*)((byte*)holder + 5L) = 0;
		}
		return (tagSAFEARRAY**)holder;
	}

	internal unsafe static SafeArrayRawHolder* AllocSafeArrayRaw(SafeArrayRawHolder* holder, int size)
	{
		CreateSafeArrayRaw(holder, size);
		return holder;
	}

	internal unsafe static void FreeSafeArrayRaw(SafeArrayRawHolder* holder)
	{
		CleanupSafeArrayRaw(holder);
	}

	internal unsafe static tagSAFEARRAY** UnaccessSafeArrayRaw(SafeArrayRawHolder* holder)
	{
		if (*(byte*)((byte*)holder + 5L) != 0)
		{
			SafeArrayUnaccessData(*(uint*)holder);
			*(sbyte*)((byte*)holder + 5L) = 0;
		}
		return (tagSAFEARRAY**)holder;
	}

	internal unsafe static void FreeSafeArrayWrapper(SafeArrayWrapper* wrapper)
	{
		CleanupSafeArrayWrapper(wrapper);
	}

	internal unsafe static tagSAFEARRAY** UnaccessSafeArrayWrapper(SafeArrayWrapper* wrapper)
	{
		if (*(byte*)((byte*)wrapper + 5L) != 0)
		{
			SafeArrayUnaccessData(*(uint*)wrapper);
			*(sbyte*)((byte*)wrapper + 5L) = 0;
		}
		return (tagSAFEARRAY**)wrapper;
	}

	/// <summary>
	/// Tears down a SAFEARRAY holder in two stages. First it releases a pending data access (the
	/// flag at offset 5), then, only if the ownership flag at offset 4 is set and an array exists,
	/// it destroys the data and then the descriptor. Unaccess must come first, because a locked
	/// array cannot be destroyed.
	/// </summary>
	internal unsafe static void CleanupSafeArray(SafeArrayHolder* holder)
	{
		if (*(byte*)((byte*)holder + 5L) != 0)
		{
			uint array = *(uint*)holder;
			if (array != 0)
			{
				SafeArrayUnaccessData(array);
			}
			*(sbyte*)((byte*)holder + 5L) = 0;
		}
		if (*(byte*)((byte*)holder + 4L) != 0)
		{
			uint array = *(uint*)holder;
			if (array != 0)
			{
				SafeArrayDestroyData(array);
				SafeArrayDestroyDescriptor(*(void**)holder);
			}
		}
	}

	internal unsafe static void CleanupSafeArrayRaw(SafeArrayRawHolder* holder)
	{
		if (*(byte*)((byte*)holder + 5L) != 0)
		{
			uint array = *(uint*)holder;
			if (array != 0)
			{
				SafeArrayUnaccessData(array);
			}
			*(sbyte*)((byte*)holder + 5L) = 0;
		}
		if (*(byte*)((byte*)holder + 4L) != 0)
		{
			uint array = *(uint*)holder;
			if (array != 0)
			{
				SafeArrayDestroyData(array);
				SafeArrayDestroyDescriptor(*(void**)holder);
			}
		}
	}

	internal unsafe static void CleanupSafeArrayWrapper(SafeArrayWrapper* wrapper)
	{
		if (*(byte*)((byte*)wrapper + 5L) != 0)
		{
			uint array = *(uint*)wrapper;
			if (array != 0)
			{
				SafeArrayUnaccessData(array);
			}
			*(sbyte*)((byte*)wrapper + 5L) = 0;
		}
		if (*(byte*)((byte*)wrapper + 4L) != 0)
		{
			uint array = *(uint*)wrapper;
			if (array != 0)
			{
				SafeArrayDestroyData(array);
				SafeArrayDestroyDescriptor(*(void**)wrapper);
			}
		}
	}

	/// <summary>
	/// Returns the cached module handle at offset 4 and fills it on first use. It first looks for
	/// an already loaded module by the name at offset 12, and only if that fails does it call
	/// LoadLibraryW.
	/// </summary>
	internal unsafe static HINSTANCE__* GetOrLoadModule(CDllIsolationWrapperBase* wrapper)
	{
		if (*(HINSTANCE__**)((byte*)wrapper + 4L) == null)
		{
			ConstCharBuffer* moduleName = (ConstCharBuffer*)((byte*)wrapper + 12L);
			HINSTANCE__* module = GetModuleHandleW(GetBufferString(moduleName));
			*(HINSTANCE__**)((byte*)wrapper + 4L) = module;
			if (module == null)
			{
				HINSTANCE__* ptr = LoadLibraryW(GetBufferString(moduleName));
				*(HINSTANCE__**)((byte*)wrapper + 4L) = ptr;
				int num;
				if (ptr == null)
				{
					num = 0;
				}
				else
				{
					num = 1;
				}
				// Offset 8 becomes 1 only when LoadLibraryW produced the handle, and 0 when it
				// failed. It is not written when GetModuleHandleW found the module.
				sbyte loaded = (sbyte)num;
				*(sbyte*)((byte*)wrapper + 8L) = loaded;
			}
		}
		return *(HINSTANCE__**)((byte*)wrapper + 4L);
	}

	internal unsafe static void FreeBstrString(CComBSTR* bstr)
	{
		SysFreeString(*(uint*)bstr);
	}

	/// <summary>
	/// Writes a fresh BSTR copy of pSrc without freeing any prior value, so it suits a slot that
	/// does not yet hold a string. A null pSrc leaves the slot null.
	/// </summary>
	internal unsafe static CComBSTR* AssignBstrFromWideOrNull(CComBSTR* bstr, char* pSrc)
	{
		if (pSrc == null)
		{
			*(char**)bstr = null;
		}
		else
		{
			char* copy = SysAllocString(pSrc);
			*(char**)bstr = copy;
			if (copy == null)
			{
				ThrowIfFailed(-2147024882);
			}
		}
		return bstr;
	}

	/// <summary>
	/// Null-safe read of the HBITMAP kept at offset 4 of the CBitmap.
	/// </summary>
	internal unsafe static HBITMAP__* GetBitmapHandle(CBitmap* bitmap)
	{
		void* result;
		if (bitmap == null)
		{
			result = null;
		}
		else
		{
			result = *(void**)((byte*)bitmap + 4L);
		}
		return (HBITMAP__*)result;
	}

	internal unsafe static int LoadBitmapFromResource(CBitmap* bitmap, uint nIDResource)
	{
		// The ID is truncated to 16 bits and passed as an integer resource name. Resource type 2
		// is RT_BITMAP, which selects the module that holds the bitmap.
		ushort resourceId = (ushort)nIDResource;
		return AttachGdiObject((CGdiObject*)bitmap, (void*)LoadBitmapW(AfxFindResourceHandle(resourceId, (ushort*)2), resourceId));
	}

	/// <summary>
	/// Stores pb and clears the flag only when the flag is currently nonzero. Otherwise it stores
	/// null, so the object does not refer to a flag it did not switch off.
	/// </summary>
	internal unsafe static CSwitchOffBoolean* InitSwitchOffBoolean(CSwitchOffBoolean* flag, int* pb)
	{
		if (pb != null && *pb != 0)
		{
			*(int**)flag = pb;
			*pb = 0;
		}
		else
		{
			*(int**)flag = null;
		}
		return flag;
	}

	/// <summary>
	/// Same construction pattern as CreatePictureView, with 1344 bytes for a CNotesView.
	/// </summary>
	internal unsafe static CObject* CreateNotesView()
	{
		CNotesView* ptr = (CNotesView*)@new(1344u);
		try
		{
			if (ptr != null)
			{
				return (CObject*)ConstructNotesView(ptr);
			}
			return null;
		}
		catch
		{
			___CxxCallUnwindDelDtor((delegate*<void*, void>)(&FreeAllocation), (void*)ptr);
			throw;
		}
	}

	internal unsafe static CRuntimeClass* GetNotesViewRuntimeClass()
	{
		return GetNotesViewClass();
	}

	/// <summary>
	/// Binds control IDs to CWnd members at fixed offsets. UpdateNotesViewControls relies on these
	/// offsets, for example 240 for control 1046, 408 for 1006 and 828 for 1009.
	/// </summary>
	internal unsafe static void ExchangeNotesViewData(CNotesView* view, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1006, (CWnd*)((byte*)view + 408));
		DDX_Control(pDX, 1005, (CWnd*)((byte*)view + 492));
		DDX_Control(pDX, 1010, (CWnd*)((byte*)view + 576));
		DDX_Control(pDX, 1011, (CWnd*)((byte*)view + 660));
		DDX_Control(pDX, 1020, (CWnd*)((byte*)view + 744));
		DDX_Control(pDX, 1009, (CWnd*)((byte*)view + 828));
		DDX_Control(pDX, 1016, (CWnd*)((byte*)view + 912));
		DDX_Control(pDX, 1017, (CWnd*)((byte*)view + 996));
		DDX_Control(pDX, 1018, (CWnd*)((byte*)view + 1080));
		DDX_Control(pDX, 1019, (CWnd*)((byte*)view + 1164));
		DDX_Control(pDX, 1044, (CWnd*)((byte*)view + 324));
		DDX_Control(pDX, 1043, (CWnd*)((byte*)view + 156));
		DDX_Control(pDX, 1046, (CWnd*)((byte*)view + 240));
		DDX_Control(pDX, 1045, (CWnd*)((byte*)view + 1248));
	}

	internal unsafe static AFX_MSGMAP* GetNotesViewMessageMap(CNotesView* view)
	{
		return GetNotesViewThisMessageMap();
	}

	internal unsafe static void UpdateNotesViewControls(CNotesView* view)
	{
		// The document data lies 84 bytes into the object whose pointer is stored at offset 84 of
		// the view.
		DocumentData* data = (DocumentData*)(*(byte**)((byte*)view + 84) + 84);
		// When editing is not allowed, every edit becomes read-only and the listed controls are
		// disabled, so readOnly is always the inverse of allowEdit.
		int allowEdit = GetHandleTarget(data).bAllowEdit.op_Implicit() ? 1 : 0;
		int readOnly = ((allowEdit == 0) ? 1 : 0);
		SetEditReadOnly((CEdit*)((byte*)view + 240), readOnly);
		EnableControl((CWnd*)((byte*)view + 408), allowEdit);
		SetEditReadOnly((CEdit*)((byte*)view + 492), readOnly);
		SetEditReadOnly((CEdit*)((byte*)view + 576), readOnly);
		SetEditReadOnly((CEdit*)((byte*)view + 660), readOnly);
		int bEnable;
		// Control 1009 (offset 828) is enabled only when editing is allowed and the document also
		// permits changing the count via AllowChangeMatPropCnt.
		if (allowEdit != 0 && GetHandleTarget(data).AllowChangeMatPropCnt())
		{
			bEnable = 1;
		}
		else
		{
			bEnable = 0;
		}
		EnableControl((CWnd*)((byte*)view + 828), bEnable);
		SetEditReadOnly((CEdit*)((byte*)view + 912), readOnly);
		SetEditReadOnly((CEdit*)((byte*)view + 996), readOnly);
		SetEditReadOnly((CEdit*)((byte*)view + 1080), readOnly);
		SetEditReadOnly((CEdit*)((byte*)view + 1164), readOnly);
		EnableControl((CWnd*)((byte*)view + 324), allowEdit);
	}

	internal unsafe static void PasteIntoEdit(CEdit* edit)
	{
		// 770 is WM_PASTE; the next two helpers send WM_CUT (768) and WM_CLEAR (771) the same way.
		SendMessageW(*(IntPtr*)((byte*)edit + 32), 770u, UIntPtr.Zero, 0);
	}

	internal unsafe static void CutEditSelection(CEdit* edit)
	{
		SendMessageW(*(IntPtr*)((byte*)edit + 32), 768u, UIntPtr.Zero, 0);
	}

	internal unsafe static void ClearEditSelection(CEdit* edit)
	{
		SendMessageW(*(IntPtr*)((byte*)edit + 32), 771u, UIntPtr.Zero, 0);
	}

	internal unsafe static CWnd* GetFocusedWindow()
	{
		return WindowFromHandle(GetFocus());
	}

	internal unsafe static int SetEditReadOnly(CEdit* edit, int bReadOnly)
	{
		// 207 is EM_SETREADONLY; a nonzero bReadOnly makes the edit read-only.
		return SendMessageW(*(IntPtr*)((byte*)edit + 32), 207u, (UIntPtr)(uint)bReadOnly, 0);
	}

	internal unsafe static void* GetGdiHandleOrNull(CGdiObject* gdiObject)
	{
		if (gdiObject == null)
		{
			return null;
		}
		return *(void**)((byte*)gdiObject + 4L);
	}

	internal unsafe static void SetWindowFont(CWnd* wnd, CFont* pFont, int bRedraw)
	{
		// WM_SETFONT carries the HFONT in wParam and the redraw flag in lParam. A null pFont
		// passes a null handle.
		SendMessageW(*(IntPtr*)((byte*)wnd + 32), 48u, (UIntPtr)GetGdiHandleOrNull((CGdiObject*)pFont), bRedraw);
	}

	internal unsafe static CFont* GetWindowFont(CWnd* wnd)
	{
		// WM_GETFONT returns the HFONT, which FontFromHandle wraps in a CFont.
		return (CFont*)FontFromHandle(SendMessageW(*(IntPtr*)((byte*)wnd + 32), 49u, UIntPtr.Zero, 0));
	}

	internal unsafe static void GetWindowRectangle(CWnd* wnd, tagRECT* lpRect)
	{
		GetWindowRect(*(IntPtr*)((byte*)wnd + 32), lpRect);
	}

	internal unsafe static int GetComboItemCount(CComboBox* combo)
	{
		// Combo and button wrappers: 326 is CB_GETCOUNT, 240 BM_GETCHECK, 334 CB_SETCURSEL and 241
		// BM_SETCHECK.
		return SendMessageW(*(IntPtr*)((byte*)combo + 32), 326u, UIntPtr.Zero, 0);
	}

	internal unsafe static int GetButtonCheck(CButton* button)
	{
		return SendMessageW(*(IntPtr*)((byte*)button + 32), 240u, UIntPtr.Zero, 0);
	}

	internal unsafe static int SetComboCurSel(CComboBox* combo, int nSelect)
	{
		return SendMessageW(*(IntPtr*)((byte*)combo + 32), 334u, (UIntPtr)(uint)nSelect, 0);
	}

	internal unsafe static void SetButtonCheck(CButton* button, int nCheck)
	{
		SendMessageW(*(IntPtr*)((byte*)button + 32), 241u, (UIntPtr)(uint)nCheck, 0);
	}

	/// <summary>
	/// Closes the active tip window, when one exists, as soon as a key press or any mouse button
	/// press arrives, in the client or the non-client area. It returns 1 only when the tip was
	/// dismissed.
	/// </summary>
	internal unsafe static int RelayFilterMessage(tagMSG* pMsg)
	{
		if (activeTipWindow == null)
		{
			return 0;
		}
		// Offset 4 of tagMSG is the message field. The cases are WM_KEYDOWN, WM_SYSKEYDOWN, the
		// left, right and middle button-down messages, and their non-client forms.
		switch ((uint)(*(int*)((byte*)pMsg + 4L)))
		{
		case 256:
		case 260:
		case 513:
		case 516:
		case 519:
		case 161:
		case 164:
		case 167:
			DismissTipWindow(activeTipWindow);
			return 1;
		default:
			return 0;
		}
	}

	internal unsafe static CWinApp* AfxGetApp()
	{
		// Reads the current application pointer held at offset 4 of the MFC module state.
		return *(CWinApp**)((byte*)AfxGetModuleState() + 4L);
	}

	internal unsafe static int GetBitmapObject(CBitmap* bitmap, tagBITMAP* pBitMap)
	{
		// GetObjectW fills a 24-byte BITMAP structure from the handle at offset 4.
		return GetObjectW(*(IntPtr*)((byte*)bitmap + 4L), 24, (void*)pBitMap);
	}

	internal unsafe static CRuntimeClass* GetColPropRuntimeClass()
	{
		return GetDialogClass();
	}

	internal unsafe static void ExchangeColPropData(CColPropDlg* dialog, CDataExchange* pDX)
	{
		// Binds the strings, the radio group starting at 1031 (stored at offset 124) and the
		// controls that UpdateColPropControls enables.
		DDX_Text(pDX, 1025, (StringBuffer*)((byte*)dialog + 116));
		DDX_Text(pDX, 1026, (StringBuffer*)((byte*)dialog + 120));
		DDX_Radio(pDX, 1031, (int*)((byte*)dialog + 124));
		DDX_Control(pDX, 1034, (CWnd*)((byte*)dialog + 312));
		DDX_Text(pDX, 1028, (StringBuffer*)((byte*)dialog + 128));
		DDX_Text(pDX, 1029, (StringBuffer*)((byte*)dialog + 132));
		DDX_Control(pDX, 1028, (CWnd*)((byte*)dialog + 396));
		DDX_Control(pDX, 1029, (CWnd*)((byte*)dialog + 480));
		DDX_Control(pDX, 1032, (CWnd*)((byte*)dialog + 564));
		DDX_Control(pDX, 1025, (CWnd*)((byte*)dialog + 144));
		DDX_Control(pDX, 1026, (CWnd*)((byte*)dialog + 228));
	}

	internal unsafe static AFX_MSGMAP* GetColPropMessageMap(CColPropDlg* dialog)
	{
		return GetColPropThisMessageMap();
	}

	internal unsafe static void ClearContainerBase(ContainerBase* container)
	{
		TidyContainer((IteratorContainer*)container);
	}

	internal unsafe static void UpdateColPropControls(CColPropDlg* dialog)
	{
		// The three controls are enabled only when the third radio button (index 2) is selected.
		// Example: an index of 0 or 1 disables all three.
		int bEnable = ((*(int*)((byte*)dialog + 124) == 2) ? 1 : 0);
		EnableControl((CWnd*)((byte*)dialog + 396), bEnable);
		EnableControl((CWnd*)((byte*)dialog + 480), bEnable);
		EnableControl((CWnd*)((byte*)dialog + 564), bEnable);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsIteratorNotEqual(IteratorContainer.const_iterator* iterator, IteratorContainer.const_iterator* _Right)
	{
		return !IteratorsEqual(iterator, _Right);
	}

	internal unsafe static void DestroyNodeHolder(NodeHolder* holder)
	{
		DeleteNodeStorage((NodeBase*)holder);
	}

	internal unsafe static void DeleteNodeStorage(NodeBase* node)
	{
		@delete(*(void**)node);
	}

	/// <summary>
	/// Checks that the iterator belongs to a container (its first word is nonzero) and that its
	/// node is not the container's head node at offset 24, which marks the end. Only then does it
	/// return the value stored 12 bytes into the node.
	/// </summary>
	internal unsafe static StringBuffer* GetIteratorValuePtr(IteratorContainer.const_iterator* iterator)
	{
		if (*(int*)iterator == 0)
		{
			ReportInvalidIterator();
		}
		uint node = *(uint*)((byte*)iterator + 4L);
		if ((int)node == *(int*)((byte*)GetIteratorContainer((_Iterator_base_aux*)iterator) + 24L))
		{
			ReportIteratorAtEnd();
		}
		return (StringBuffer*)(node + 12u);
	}

	/// <summary>
	/// Allocates one auxiliary node, writes a back-pointer to the holder into it, and stores it in
	/// the holder's first word. If writing to the node throws, the memory is released before
	/// rethrowing.
	/// </summary>
	internal unsafe static ContainerHolder* InitContainerHead(ContainerHolder* holder, ContainerAllocator* _Al)
	{
		void* memory = (void*)AllocateContainerNode(1u, 0);
		_Aux_cont* ptr;
		try
		{
			if (memory != null)
			{
				*(ContainerHolder**)memory = holder;
				ptr = (_Aux_cont*)memory;
			}
			else
			{
				ptr = null;
			}
		}
		catch
		{
			@delete(memory, memory);
			throw;
		}
		*(_Aux_cont**)holder = ptr;
		return holder;
	}

	internal unsafe static int InitDialogById(CDialog* dialog, uint nIDTemplate, CWnd* pParentWnd)
	{
		// Passes the numeric template ID as an integer resource name to the string-based overload.
		return InitDialogById(dialog, (char*)(ushort)nIDTemplate, pParentWnd);
	}

	internal unsafe static int AddComboString(CComboBox* combo, char* lpszString)
	{
		// 323 is CB_ADDSTRING, 331 CB_RESETCONTENT and 327 CB_GETCURSEL.
		return SendMessageW(*(IntPtr*)((byte*)combo + 32), 323u, UIntPtr.Zero, lpszString);
	}

	internal unsafe static void ResetComboContent(CComboBox* combo)
	{
		SendMessageW(*(IntPtr*)((byte*)combo + 32), 331u, UIntPtr.Zero, 0);
	}

	internal unsafe static int GetComboCurSel(CComboBox* combo)
	{
		return SendMessageW(*(IntPtr*)((byte*)combo + 32), 327u, UIntPtr.Zero, 0);
	}

	internal unsafe static CRuntimeClass* GetValidationOptionsRuntimeClass()
	{
		return GetDialogClass();
	}

	internal unsafe static void ExchangeValidationData(CValidationOptionsDlg* dialog, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1013, (CWnd*)((byte*)dialog + 152));
		DDX_Control(pDX, 1021, (CWnd*)((byte*)dialog + 236));
		DDX_Control(pDX, 1022, (CWnd*)((byte*)dialog + 404));
		DDX_Control(pDX, 1014, (CWnd*)((byte*)dialog + 320));
		// Each double is transferred and then range-checked to 0..1000, so out-of-range input
		// fails validation when data is saved from the controls.
		double* val = (double*)((byte*)dialog + 120);
		DDX_Text(pDX, 1013, val);
		DDV_MinMaxDouble(pDX, val, 0.0, 1000.0);
		double* val2 = (double*)((byte*)dialog + 128);
		DDX_Text(pDX, 1014, val2);
		DDV_MinMaxDouble(pDX, val2, 0.0, 1000.0);
		DDX_Radio(pDX, 1017, (int*)((byte*)dialog + 136));
		DDX_Control(pDX, 1017, (CWnd*)((byte*)dialog + 488));
		DDX_Control(pDX, 1018, (CWnd*)((byte*)dialog + 572));
		DDX_Control(pDX, 1019, (CWnd*)((byte*)dialog + 656));
		DDX_Control(pDX, 1015, (CWnd*)((byte*)dialog + 740));
		DDX_Control(pDX, 1016, (CWnd*)((byte*)dialog + 824));
		DDX_Text(pDX, 1015, (StringBuffer*)((byte*)dialog + 140));
		DDX_Text(pDX, 1016, (StringBuffer*)((byte*)dialog + 144));
	}

	internal unsafe static AFX_MSGMAP* GetValidationMessageMap(CValidationOptionsDlg* dialog)
	{
		return GetValidationThisMessageMap();
	}

	internal unsafe static void UpdateValidationButtons(CValidationOptionsDlg* dialog)
	{
		// Control 1015 follows the check state of button 1018, and control 1016 follows button
		// 1019. Example: a check value of 1 enables the control and 0 disables it.
		EnableControl((CWnd*)((byte*)dialog + 740), GetButtonCheck((CButton*)((byte*)dialog + 572)));
		EnableControl((CWnd*)((byte*)dialog + 824), GetButtonCheck((CButton*)((byte*)dialog + 656)));
	}

	[DebuggerStepThrough]
	internal unsafe static DbHandleSlot* AllocDbHandle(DbHandleSlot* slot)
	{
		// Same slot lifecycle as AllocHandleSlot, here for a BradetoDbStdBase target.
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(IntPtr*)slot = handle;
		return slot;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeDbHandle(DbHandleSlot* slot)
	{
		GCHandle handle = (GCHandle)(*(IntPtr*)slot);
		handle.Free();
		*(IntPtr*)slot = IntPtr.Zero;
	}

	internal unsafe static BradetoDbStdBase GetDbHandleTarget(DbHandleSlot* slot)
	{
		GCHandle handle = (GCHandle)(*(IntPtr*)slot);
		return (BradetoDbStdBase)handle.Target;
	}

	internal unsafe static void SetSpinRange(CSpinButtonCtrl* spin, short nLower, short nUpper)
	{
		// 1125 is UDM_SETRANGE, which takes the lower bound in the high word and the upper bound
		// in the low word. Example: lower 1 and upper 10 pack to 0x0001000A (65546).
		SendMessageW(*(IntPtr*)((byte*)spin + 32), 1125u, UIntPtr.Zero, (nint)((int)(((ushort)nLower << 16) | (ushort)nUpper)));
	}

	internal unsafe static CRuntimeClass* GetScriptOptionsRuntimeClass()
	{
		return GetDialogClass();
	}

	internal unsafe static void ExchangeScriptOptionsData(CScriptOptionsDlg* dialog, CDataExchange* pDX)
	{
		DDX_Text(pDX, 1035, (StringBuffer*)((byte*)dialog + 116));
		DDX_Text(pDX, 1036, (StringBuffer*)((byte*)dialog + 120));
	}

	internal unsafe static AFX_MSGMAP* GetScriptOptionsMessageMap(CScriptOptionsDlg* dialog)
	{
		return GetScriptOptionsThisMessageMap();
	}

	internal unsafe static void WriteArchiveBytes(CArchive* archive, void* lpBuf, uint nCount)
	{
		if (ReadArchive(archive, lpBuf, nCount) != nCount)
		{
			AfxThrowArchiveException(3, null);
		}
	}

	internal unsafe static void RegisterCleanupAtExit()
	{
		_atexit_m((delegate*<void>)(&CleanupAtExit));
	}

	/// <summary>
	/// A non-null pElements is required only when nCount is nonzero, and a count of 0 writes
	/// nothing. Bit 0 of the word at offset 24 of the archive selects which of the two transfer
	/// calls each chunk goes through.
	/// </summary>
	internal unsafe static void WriteElements(CArchive* ar, uint* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((byte*)ar + 24L) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			uint* ptr = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					uint chunk;
					// Caps a chunk at 536870911 elements, so the byte count chunk * 4 stays within
					// 32 bits. Example: 10 elements make one 40-byte chunk.
					if (remaining < 536870911u)
					{
						chunk = remaining;
					}
					else
					{
						chunk = 536870911u;
					}
					uint bytes = chunk * 4;
					WriteArchive(ar, ptr, bytes);
					remaining -= chunk;
					ptr = (uint*)((byte*)ptr + bytes);
				}
				while (remaining > 0u);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			uint* ptr2 = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					uint chunk;
					if (remaining < 536870911u)
					{
						chunk = remaining;
					}
					else
					{
						chunk = 536870911u;
					}
					uint bytes = chunk * 4;
					WriteArchiveBytes(ar, ptr2, bytes);
					remaining -= chunk;
					ptr2 = (uint*)((byte*)ptr2 + bytes);
				}
				while (remaining > 0u);
			}
		}
	}

	internal unsafe static int DestroyHyperLink(CHyperLink* link)
	{
		// Stops the timer whose ID is stored at offset 256 before the window is destroyed.
		KillTimer(*(IntPtr*)((byte*)link + 32), (UIntPtr)(uint)(*(int*)((byte*)link + 256)));
		return DestroyWindowBase((CWnd*)link);
	}

	internal unsafe static int PreTranslateHyperLink(CHyperLink* link, tagMSG* pMsg)
	{
		// Passes the message to the tooltip at offset 144 so it can show on hover, then continues
		// with normal pre-translation.
		RelayToolTipEvent((CToolTipCtrl*)((byte*)link + 144), pMsg);
		return PreTranslateMessageBase((CWnd*)link, pMsg);
	}

	internal unsafe static AFX_MSGMAP* GetHyperLinkMessageMap(CHyperLink* link)
	{
		return GetHyperLinkThisMessageMap();
	}

	/// <summary>
	/// Clears the pressed flag at offset 96 and opens the URL stored at offset 112. Results above
	/// 32 count as success and are recorded as visited at offset 100; on failure it beeps
	/// (MB_ICONEXCLAMATION) and reports the error code.
	/// </summary>
	internal unsafe static void ActivateLink(CHyperLink* link)
	{
		*(int*)((byte*)link + 96) = 0;
		int result = OpenLink(link, GetStringPointer((ConstCharBuffer*)((byte*)link + 112)), 5);
		int succeeded;
		if (result > 32)
		{
			succeeded = 1;
		}
		else
		{
			succeeded = 0;
		}
		*(int*)((byte*)link + 100) = succeeded;
		if (succeeded == 0)
		{
			MessageBeep(48u);
			ReportLinkError(link, result);
		}
		else
		{
			SetLinkVisited(link, 1);
		}
	}

	internal unsafe static void OnLinkMouseDown(CHyperLink* link, uint nFlags, CPoint point)
	{
		// Runs only on the first press while the flag at offset 96 is clear. With underline mode
		// -1, it switches to the font at offset 124, repaints, and starts a 100 ms timer under the
		// ID at offset 256.
		if (*(int*)((byte*)link + 96) == 0)
		{
			*(int*)((byte*)link + 96) = 1;
			if (*(int*)((byte*)link + 104) == -1)
			{
				SetWindowFont((CWnd*)link, (CFont*)((byte*)link + 124), 1);
			}
			InvalidateRect(*(IntPtr*)((byte*)link + 32), null, 1);
			SetTimer(*(IntPtr*)((byte*)link + 32), (UIntPtr)(uint)(*(int*)((byte*)link + 256)), 100u, null);
		}
		CallDefaultWindowProc((CWnd*)link);
	}

	internal unsafe static int ApplyLinkCursor(CHyperLink* link, CWnd* pWnd, uint nHitTest, uint message)
	{
		// A nonzero return tells the caller the cursor has been set.
		IntPtr cursor = (IntPtr)(*(int*)((byte*)link + 140));
		if (cursor != IntPtr.Zero)
		{
			SetCursor(cursor);
			return 1;
		}
		return 0;
	}

	internal unsafe static void SetLinkVisited(CHyperLink* link, int bVisited)
	{
		*(int*)((byte*)link + 100) = bVisited;
		// Repaints only if the window exists, so the flag can be set before the control is
		// created.
		if (IsWindow(GetWindowHandle((CWnd*)link)) != 0)
		{
			InvalidateRect(*(IntPtr*)((byte*)link + 32), null, 1);
		}
	}

	internal unsafe static void SetLinkCursor(CHyperLink* link, HICON__* hCursor)
	{
		// Destroys the previously held cursor before storing the new one. A null hCursor then
		// loads the default through EnsureLinkCursor.
		IntPtr cursor = (IntPtr)(*(int*)((byte*)link + 140));
		if (IntPtr.Zero != cursor)
		{
			DestroyCursor(cursor);
			*(int*)((byte*)link + 140) = 0;
		}
		*(HICON__**)((byte*)link + 140) = hCursor;
		if (hCursor == null)
		{
			EnsureLinkCursor(link);
		}
	}

	/// <summary>
	/// Does nothing when the mode is unchanged. Mode 1 uses the font at offset 124 and any other
	/// mode uses the one at offset 132; the mode is stored even when no window exists yet.
	/// </summary>
	internal unsafe static void SetLinkUnderline(CHyperLink* link, int nUnderline)
	{
		if (*(int*)((byte*)link + 104) != nUnderline)
		{
			if (IsWindow(GetWindowHandle((CWnd*)link)) != 0)
			{
				if (nUnderline == 1)
				{
					SetWindowFont((CWnd*)link, (CFont*)((byte*)link + 124), 1);
				}
				else
				{
					SetWindowFont((CWnd*)link, (CFont*)((byte*)link + 132), 1);
				}
				InvalidateRect(*(IntPtr*)((byte*)link + 32), null, 1);
			}
			*(int*)((byte*)link + 104) = nUnderline;
		}
	}

	internal unsafe static void EnsureLinkCursor(CHyperLink* link)
	{
		if (*(int*)((byte*)link + 140) == 0)
		{
			// 32649 is IDC_HAND. CopyIcon gives the link its own copy, which SetLinkCursor can
			// later pass to DestroyCursor without touching the shared system cursor.
			HICON__* handCursor = LoadCursorW(null, 32649);
			if (handCursor != null)
			{
				*(HICON__**)((byte*)link + 140) = CopyIcon(handCursor);
			}
		}
	}
}
