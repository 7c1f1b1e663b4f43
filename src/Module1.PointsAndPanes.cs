/*
 * Static helpers that work on native objects through raw pointers and fixed byte offsets. They
 * cover Win32 message wrappers for windows, combo boxes, tree, static and tooltip controls, 2D
 * geometry on pairs of doubles, checked element and iterator access for native point vectors,
 * lists and a file-item tree, and pane property accessors that mostly return fixed defaults. Many
 * wrappers read a window handle as a 32-bit int at offset 32 and pass it as the target of
 * SendMessageW. In the point-vector helpers, offsets 12, 16 and 20 hold begin, used end and
 * capacity end as 32-bit addresses, with 16 bytes per point. AllocateVectorStorage sets these
 * fields up before any element access, and ClearVectorStorage releases and zeroes them.
 */
#pragma warning disable CS0109

using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualC.StlClr;
using ATL;
using cliext;
using NativeStd;

internal partial class Module1
{
    internal static unsafe CDC* GetDcFromWnd(CWnd* a)
    {
        // Reads the handle at offset 32, gets its device context with GetDC and wraps it with
        // CdcFromHandle. Nothing here releases the DC obtained from GetDC.
        return CdcFromHandle(GetDC(*(int*)((nint)a + 32)));
    }

    internal static unsafe void HandleTimer(CWnd* a, uint nIDEvent)
    {
        // The timer id is ignored, so every timer event goes only to the default window procedure.
        CallDefaultWindowProc(a);
    }

    internal static unsafe int RectContainsPoint(CRect* a, tagPOINT point)
    {
        return PtInRect((tagRECT*)a, point);
    }

    internal static unsafe void HandleMouseEvent(CWnd* a, uint nFlags, CPoint point)
    {
        // The flags and the point are not examined, so mouse input gets only default handling.
        CallDefaultWindowProc(a);
    }

    internal static unsafe void RelayToolTipEvent(CToolTipCtrl* a, tagMSG* lpMsg)
    {
        // Sends message 1031 to the handle at offset 32, with wParam 0 and lpMsg as lParam. The
        // result is discarded.
        SendMessageW(*(int*)((nint)a + 32), 1031u, 0u, lpMsg);
    }

    internal static void InsertSelectedCellRows(DataGridView Ctl, IntTreeSet Rows)
    {
        // One pair is reused for every insertion, and its iterator and flag are never read, so
        // whether a row was already in the set is not checked.
        GenericPair<IntTreeIterator, bool> insertResult = default(GenericPair<IntTreeIterator, bool>);
        IEnumerator enumerator = Ctl.SelectedCells.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                // Each selected cell adds its row index. For example, cells in rows 2, 2 and 5
                // cause three insertions with keys 2, 2 and 5, which leaves the set to handle the
                // repeated row.
                Rows.insert(ref insertResult, ((DataGridViewCell)enumerator.Current).RowIndex);
            }
        }
        finally
        {
            // The enumerator is disposed in finally, the same way foreach would, so it is released
            // even when an insertion throws.
            if (enumerator is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringEquals(StringBuffer* str1, StringBuffer* str2)
    {
        // str2 is turned into a raw character pointer and compared with StringCompare. Only a
        // result of exactly 0 counts as equal.
        return StringCompare(str1, GetStringPointer((ConstCharBuffer*)str2)) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLessThan(int _Left, int _Right)
    {
        // A strict less-than, so equal values give false, as a sorted container's ordering
        // predicate requires.
        return _Left < _Right;
    }

    internal static unsafe CRuntimeClass* GetFindDlgRuntimeClass()
    {
        return GetFindDlgThisClass();
    }

    internal static unsafe void DoFindDlgDataExchange(CFindDlg* a, CDataExchange* pDX)
    {
        // Binds control 1023 to the window object at offset 116. The next line exchanges the same
        // control's text with the string at offset 200, and control 1024's check state goes to the
        // int at offset 204. pDX decides the direction of transfer.
        DDX_Control(pDX, 1023, (CWnd*)((nint)a + 116));
        DDX_Text(pDX, 1023, (StringBuffer*)((nint)a + 200));
        DDX_Check(pDX, 1024, (int*)((nint)a + 204));
    }

    internal static unsafe AFX_MSGMAP* GetFindDlgMessageMap(CFindDlg* a)
    {
        return GetFindDlgThisMessageMap();
    }

    internal static unsafe int InsertComboString(CComboBox* a, int nIndex, char* lpszString)
    {
        // nIndex goes as wParam and the string pointer as lParam. The SendMessageW result is
        // returned unchanged.
        return SendMessageW(*(int*)((nint)a + 32), 330u, (uint)nIndex, lpszString);
    }

    internal static unsafe int GetComboItemLength(CComboBox* a, uint nIndex)
    {
        return SendMessageW(*(int*)((nint)a + 32), 329u, nIndex, 0);
    }

    internal static unsafe int FindComboString(CComboBox* a, int nIndexStart, char* lpszFind)
    {
        // nIndexStart goes as wParam, so the search starting point is whatever the caller passes.
        return SendMessageW(*(int*)((nint)a + 32), 344u, (uint)nIndexStart, lpszFind);
    }

    internal static unsafe double VectorMagnitude(Vector2D* V)
    {
        // The vector stores x at offset 0 and y at offset 8.
        double y = *(double*)((nint)V + 8);
        double x = *(double*)V;
        // Euclidean length. For example, (3, 4) gives sqrt(9 + 16) = 5.
        return System.Math.Sqrt((x * x) + (y * y));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PointsEqual(Point2D* Pt1, Point2D* Pt2)
    {
        // Uses an absolute tolerance of 1E-10 on each coordinate, not a relative one. (1, 1) and
        // (1 + 5E-11, 1) compare equal, while two large coordinates that differ only in their last
        // bits may not.
        return System.Math.Abs(*(double*)Pt1 - *(double*)Pt2) < 1E-10 && System.Math.Abs(*(double*)((nint)Pt1 + 8) - *(double*)((nint)Pt2 + 8)) < 1E-10;
    }

    internal static double ComputeApproxAngStep(double R, double precision)
    {
        // The ratio of allowed deviation to radius picks the angular step. A larger ratio allows
        // coarser steps.
        double ratio = precision / R;
        // Ratios above 0.28, 0.133, 0.076 and 0.034 give fixed steps of 90, 60, 45 and 30 degrees.
        // Smaller ratios use 2·acos(1 − ratio), the arc angle whose sagitta equals the precision.
        // For example, R = 100 and precision = 1 give ratio 0.01, so 2·acos(0.99) ≈ 0.2831 rad ≈
        // 16.22°. A negative ratio makes 1 − ratio exceed 1, so acos yields NaN.
        return ((ratio > 0.28) ? 90.0 : ((ratio > 0.133) ? 60.0 : ((!(ratio > 0.076)) ? ((!(ratio > 0.034)) ? (System.Math.Acos(1.0 - ratio) * 2.0 * 180.0 / Math.PI) : 30.0) : 45.0)));
    }

    internal static double ComputeCircleRadius(double angle, double ChordLen)
    {
        double halfChord = ChordLen * 0.5;
        double sine = System.Math.Sin(angle / 180.0 * Math.PI);
        // Radius = (chord / 2) / sin(angle). For example, 30° and a chord of 10 give 5 / 0.5 = 10.
        // When the sine is within 1E-10 of zero (multiples of 180°), half the chord is returned
        // instead of dividing. Angles whose sine is negative give a negative radius.
        return (!(System.Math.Abs(sine) > 1E-10)) ? halfChord : (halfChord / sine);
    }

    internal static unsafe void SetScaleFactors(Ucs2D* a, double fKx, double fKy)
    {
        // Both factors must be at least 1E-10 in magnitude, otherwise AfxThrowInvalidArgException
        // is called. Accepted values go to x at offset 32 and y at offset 40.
        if (!(System.Math.Abs(fKx) < 1E-10) && !(System.Math.Abs(fKy) < 1E-10))
        {
            *(double*)((nint)a + 32) = fKx;
            *(double*)((nint)a + 40) = ((fKy != 0.0) ? fKy : fKx);
        }
        else
        {
            AfxThrowInvalidArgException();
        }
    }

    internal static unsafe void UnionRectWithPoint(Rect2D* R, Point2D* P)
    {
        // The rectangle layout is minX at 0, minY at 8, maxX at 16 and maxY at 24. Each bound is
        // widened only if the point lies outside it.
        double x = *(double*)P;
        double minX = (*(double*)R < x) ? (*(double*)R) : x;
        double y = *(double*)((nint)P + 8);
        *(double*)R = minX;
        *(double*)((nint)R + 16) = ((*(double*)((nint)R + 16) > x) ? (*(double*)((nint)R + 16)) : x);
        *(double*)((nint)R + 8) = ((*(double*)((nint)R + 8) < y) ? (*(double*)((nint)R + 8)) : y);
        // For example, rect (0, 0, 10, 10) with point (12, −3) becomes (0, −3, 12, 10): maxX grows
        // to 12, minY drops to −3, and the other bounds stay.
        double maxY = *(double*)((nint)R + 24);
        *(double*)((nint)R + 24) = ((maxY > y) ? maxY : y);
    }

    internal static unsafe uint GetVectorSize(PointVector* a)
    {
        // Element count is (used end − begin) / 16. For example, begin 0x1000 and end 0x1030 give
        // 48 >> 4 = 3.
        return (uint)(*(int*)((nint)a + 16) - *(int*)((nint)a + 12) >> 4);
    }

    internal static unsafe Point2D* GetVectorElementAt(PointVector* a, uint _Pos)
    {
        int begin = *(int*)((nint)a + 12);
        // _Pos is unsigned, so one comparison against the element count rejects every index at or
        // past the end.
        if (_Pos >= (uint)(*(int*)((nint)a + 16) - begin >> 4))
        {
            ThrowVectorOutOfRange();
        }

        // Element address is begin + 16·pos. For example, pos 2 at begin 0x1000 gives 0x1020.
        return (Point2D*)(begin + (int)(_Pos * 16));
    }

    internal static unsafe ListImpl.ListNodeRef* InitListIteratorFromHead(ListImpl* a, ListImpl.ListNodeRef* b)
    {
        // The node read from offset 20 is the same node DereferenceListIterator treats as the end
        // position.
        InitListIterator((ListImpl.ListIterator*)b, (ListNodeTraits._Node*)(*(int*)((nint)a + 20)), a);
        return b;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListIteratorEquals(ListImpl.ListIterator* a, ListImpl.ListIterator* _Right)
    {
        int owner = *(int*)a;
        // Iterators compare only when both carry the same nonzero owner word. Otherwise the
        // invalid-iterator report runs and false is returned.
        if (owner != 0 && owner == *(int*)_Right)
        {
            // With matching owners, equality is just equality of the node pointers stored at
            // offset 4.
            return *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4);
        }

        ReportInvalidListIterator();
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListIteratorNotEquals(ListImpl.ListIterator* a, ListImpl.ListIterator* _Right)
    {
        return !ListIteratorEquals(a, _Right);
    }

    internal static unsafe double* GetDoubleVectorAt(DoubleVector* a, uint _Pos)
    {
        int begin = *(int*)((nint)a + 12);
        // Same bounds rule as the point version, but with 8-byte doubles. For example, begin
        // 0x4000 and end 0x4018 allow positions 0 to 2.
        if (_Pos >= (uint)(*(int*)((nint)a + 16) - begin >> 3))
        {
            ThrowDoubleVectorOutOfRange();
        }

        return (double*)(begin + (int)(_Pos * 8));
    }

    internal static unsafe void DestroyContainerA(ContainerA* a)
    {
        // Frees the block whose address is held in the object's first word. The word itself is not
        // cleared.
        delete(*(int*)a);
    }

    internal static unsafe void DestroyContainerB(ContainerB* a)
    {
        DestroyContainerC((ContainerC*)a);
    }

    internal static unsafe void DestroyContainerC(ContainerC* a)
    {
        delete(*(int*)a);
    }

    internal static unsafe void ClearVectorStorage(PointVector* a)
    {
        uint begin = (uint)(*(int*)((nint)a + 12));
        // A null begin means no storage was allocated, so the delete is skipped.
        if (begin != 0)
        {
            delete(begin);
        }

        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 0;
    }

    internal static unsafe void ClearList(ListImpl* a)
    {
        // All element nodes are erased first. Then the node held at offset 20 is freed and its
        // slot zeroed, so the list keeps no dangling reference to it.
        EraseAllListNodes(a);
        delete(*(int*)((nint)a + 20));
        *(int*)((nint)a + 20) = 0;
    }

    internal static unsafe Point2D* DereferenceListIterator(ListImpl.ListIterator* a)
    {
        // A zero owner word means the iterator is bound to no list.
        if (*(int*)a == 0)
        {
            ReportInvalidListIterator();
        }

        uint node = (uint)(*(int*)((nint)a + 4));
        // The node stored at offset 20 of the owning list marks the end, and dereferencing it is
        // reported.
        if ((int)node == *(int*)((nint)GetIteratorContainer((_Iterator_base_aux*)a) + 20))
        {
            ReportListIteratorEnd();
        }

        // The point value sits 8 bytes into the node.
        return (Point2D*)(node + 8);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateVectorStorage(PointVector* a, uint _Capacity)
    {
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 0;
        // The three fields are zeroed first, so a zero capacity leaves a valid empty vector and
        // returns false without allocating.
        if (_Capacity == 0)
        {
            return false;
        }

        // 268435455 · 16 = 4294967280 still fits in 32 bits. Any larger capacity would overflow
        // the byte size, so it goes to ThrowVectorTooLong.
        if (_Capacity > 268435455)
        {
            ThrowVectorTooLong();
        }

        Point2D* storage = AllocatePoints(_Capacity, 0);
        *(int*)((nint)a + 12) = (int)storage;
        *(int*)((nint)a + 16) = (int)storage;
        *(int*)((nint)a + 20) = (int)_Capacity * 16 + (int)storage;
        return true;
    }

    internal static unsafe Point2D* UninitCopyPoints(PointVector* a, Point2D* _Ptr, uint _Count, Point2D* _Val)
    {
        // Writes _Count copies of *_Val into raw storage starting at _Ptr, using the helper object
        // at offset 8 of the vector.
        UninitFillPoints(_Ptr, _Count, _Val, (NativeOrderOps*)((nint)a + 8));
        // Returns the address just past the filled points. For example, a count of 3 advances _Ptr
        // by 48 bytes.
        return (Point2D*)((int)(_Count * 16) + (int)_Ptr);
    }

    internal static unsafe AuxContainerPtr* AllocateAuxContainer(AuxContainerPtr* a, NativeOrderOps* _Al)
    {
        // Allocates one auxiliary container record, which the surrounding code then links to a.
        void* storage = (void*)AllocateAuxCont(1u, 0);
        _Aux_cont* container;
        _Aux_cont* pending = (_Aux_cont*)storage;
        // The flag is set once the record is set up. If the body threw before that, finally frees
        // the raw block so it does not leak.
        bool constructed = false;
        try
        {
            if (storage != null)
            {
                *(int*)storage = (int)a;
                container = (_Aux_cont*)storage;
                constructed = true;
            }
            else
            {
                container = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(pending, storage);
            }
        }

        *(int*)a = (int)container;
        return a;
    }

    internal static unsafe void FreePointBlock(NativeOrderOps* a, Point2D* _Ptr, uint __unnamed001)
    {
        // The size argument is ignored, and the block is freed as one unit.
        delete(_Ptr);
    }

    internal static unsafe void FreeNodeBlock(NodeAllocator* a, ListNodeTraits._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe ListImpl.ListIterator* InitListIterator(ListImpl.ListIterator* a, ListNodeTraits._Node* _Pnode, ListImpl* _Plist)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            ReportInvalidListIterator();
        }

        *(int*)a = *(int*)_Plist;
        return a;
    }

    internal static unsafe PointIterator* CreateVectorIterator(PointIterator* a, Point2D* _Ptr, _Container_base_aux* _Pvector)
    {
        *(int*)a = 0;
        // The pointer must lie within [begin, used end], inclusive. An end iterator can therefore
        // be created, and null owners or outside pointers are reported and give null.
        if (_Pvector != null && !((uint)(*(int*)((nint)_Pvector + 12)) > (uint)_Ptr) && !((nuint)_Ptr > (uint)(*(int*)((nint)_Pvector + 16))))
        {
            *(int*)a = *(int*)_Pvector;
            *(int*)((nint)a + 4) = (int)_Ptr;
            return a;
        }

        ReportInvalidVectorIterator();
        return null;
    }

    internal static unsafe Point2D* DereferenceVectorIterator(PointIterator* a)
    {
        // An unbound iterator is reported before its position is read.
        if (*(int*)a == 0)
        {
            ReportInvalidVectorIterator();
        }

        uint current = (uint)(*(int*)((nint)a + 4));
        // The position must be strictly below the used end, so the one-past-end position is not
        // dereferenceable.
        if (current >= (uint)(*(int*)((nint)GetIteratorContainer((_Iterator_base_aux*)a) + 16)))
        {
            ReportVectorIteratorOutOfRange();
        }

        return (Point2D*)current;
    }

    internal static unsafe PointIterator* AdvanceVectorIterator(PointIterator* a, int _Off)
    {
        if (*(int*)a == 0)
        {
            ReportInvalidVectorIterator();
        }

        // Moves by _Off · 16 bytes, and _Off may be negative.
        uint position = (uint)(*(int*)((nint)a + 4) + _Off * 16);
        // The new position must stay within [begin, used end]. For example, with begin 0x1000 and
        // end 0x1030, offset 3 from begin reaches 0x1030 and is accepted, while offset 4 reaches
        // 0x1040 and is rejected.
        if (position <= (uint)(*(int*)((nint)GetIteratorContainer((_Iterator_base_aux*)a) + 16)) && position >= (uint)(*(int*)((nint)GetIteratorContainer((_Iterator_base_aux*)a) + 12)))
        {
            *(int*)((nint)a + 4) = (int)position;
            return a;
        }

        // On rejection the stored position is left unchanged and null is returned.
        ReportVectorIteratorOutOfRange();
        return null;
    }

    internal static unsafe uint GetVectorCount(PointVector* a)
    {
        int begin = *(int*)((nint)a + 12);
        int result;
        if (begin != 0)
        {
            // Uses the capacity end at offset 20, not the used end, so this is the number of
            // points the storage can hold. For example, it returns 4 right after
            // AllocateVectorStorage(4).
            result = *(int*)((nint)a + 20) - begin >> 4;
        }
        else
        {
            // No storage gives a count of 0 without reading the other fields.
            result = 0;
        }

        return (uint)result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VectorIteratorNotEquals(PointIterator* a, PointIterator* _Right)
    {
        return !VectorIteratorEquals(a, _Right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VectorIteratorEquals(PointIterator* a, PointIterator* _Right)
    {
        int owner = *(int*)a;
        if (owner != 0 && owner == *(int*)_Right)
        {
            return *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4);
        }

        ReportInvalidVectorIterator();
        return false;
    }

    internal static unsafe Point2D* InsertRawPoints(PointVector* a, Point2D* _First, Point2D* _Last, Point2D* _Ptr)
    {
        // Copies [_First, _Last) into raw storage at _Ptr through the helper object at offset 8,
        // and returns what UninitCopyRange returns.
        return UninitCopyRange(_First, _Last, _Ptr, (NativeOrderOps*)((nint)a + 8));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringEqualsLiteral(StringBuffer* str1, char* psz2)
    {
        return StringCompare(str1, psz2) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareFileItems(CFileView.FileItem* a, CFileView.FileItem* F)
    {
        int key = *(int*)a;
        int otherKey = *(int*)F;
        // Orders first by the int key at offset 0 and uses the string at offset 4 only to break
        // ties. For example, keys 1 and 2 give true whatever the names are, while equal keys fall
        // back to StringLess on the names.
        return (key != otherKey) ? (key < otherKey) : StringLess((StringBuffer*)((nint)a + 4), (StringBuffer*)((nint)F + 4));
    }

    internal static unsafe AFX_MSGMAP* GetFileViewMessageMap(CFileView* a)
    {
        return GetFileViewThisMessageMap();
    }

    internal static unsafe void RefreshFolderTree(CFileView* a, _TREEITEM* hFolder)
    {
        // Existing children are removed first, so refilling does not duplicate entries.
        RemoveAllTreeChildren(a, hFolder);
        FillFolderTree(a, hFolder);
    }

    internal static unsafe void RemoveAllTreeChildren(CFileView* a, _TREEITEM* hFolder)
    {
        // The tree control is embedded at offset 816 of the view.
        CTreeCtrl* tree = (CTreeCtrl*)((nint)a + 816);
        _TREEITEM* child = GetTreeNextItem(tree, hFolder, 4u);
        if (child != null)
        {
            do
            {
                DeleteTreeItem(tree, child);
                // Asks again for the first item with code 4 after each deletion, so the loop never
                // walks from an item that was just deleted. It ends when the query returns null.
                child = GetTreeNextItem(tree, hFolder, 4u);
            }
            while (child != null);
        }
    }

    internal static unsafe void ClearFileItemContainer(FileItemContainer* a)
    {
        DestroyFileItemList((FileItemList*)a);
    }

    internal static unsafe void DestroyFileItem(CFileView.FileItem* a)
    {
        DestroyString((StringBuffer*)((nint)a + 4));
    }

    internal static unsafe void OnPaneReplaced(CFileView* a, CWnd* pOldWnd)
    {
        OnDockablePaneSetFocus((CDockablePane*)a, pOldWnd);
        // Runs the base pane's focus handling, then moves focus to the embedded tree.
        SetWndFocus((CWnd*)((nint)a + 816));
    }

    internal static unsafe void SelectFirstTreeItem(CFileView* a)
    {
        CTreeCtrl* tree = (CTreeCtrl*)((nint)a + 816);
        // Code 0 with a null item asks the tree for its root.
        _TREEITEM* root = GetTreeNextItem(tree, null, 0u);
        if (root == null)
        {
            // An empty tree is filled from scratch.
            FillFileView(a);
        }
        else if (TreeItemHasChildren(tree, root) == 1)
        {
            FillFolderTree(a, root);
            // A root whose child flag is exactly 1 gets its folders filled, then receives code 2
            // through SetTreeItemState.
            SetTreeItemState(tree, root, 2u);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorNotEquals(FileItemList.const_iterator* a, FileItemList.const_iterator* _Right)
    {
        return !ConstIteratorEquals(a, _Right);
    }

    internal static unsafe void DestroyKaContainer(KaContainer* a)
    {
        DestroyNodeListImpl((NodeListImpl*)a);
    }

    internal static unsafe void DestroyNodeListImpl(NodeListImpl* a)
    {
        delete(*(int*)a);
    }

    internal static unsafe sbyte* GetNodeValuePtr(NodeListImpl._Node* _Pnode)
    {
        // The byte at offset 25 is the flag DestroyNodeTree uses to stop at the sentinel node.
        return (sbyte*)((nint)_Pnode + 25);
    }

    internal static unsafe NodeListImpl._Node** GetNodeHeadPtr(NodeListImpl._Node* _Pnode)
    {
        return (NodeListImpl._Node**)_Pnode;
    }

    internal static unsafe NodeListImpl._Node** GetNodeRightPtr(NodeListImpl._Node* _Pnode)
    {
        return (NodeListImpl._Node**)((nint)_Pnode + 8);
    }

    internal static unsafe NodeListImpl._Node** GetListHeadPtr(FileItemList* a)
    {
        // Reads the head node pointer from offset 24 of the list and returns the address of its
        // link field at offset 4.
        return (NodeListImpl._Node**)(*(int*)((nint)a + 24) + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareFileItemsPredicate(FileItemComparer* a, CFileView.FileItem* _Left, CFileView.FileItem* _Right)
    {
        return CompareFileItems(_Left, _Right);
    }

    internal static unsafe FileItemList.iterator* InitFileItemIterator(FileItemList.iterator* a, NodeListImpl._Node* _Pnode, FileItemList* _Plist)
    {
        InitConstIterator((FileItemList.const_iterator*)a, _Pnode, _Plist);
        return a;
    }

    internal static unsafe CFileView.FileItem* DereferenceFileItemIterator(FileItemList.const_iterator* a)
    {
        if (*(int*)a == 0)
        {
            ReportInvalidFileItemIterator();
        }

        uint node = (uint)(*(int*)((nint)a + 4));
        // The node held at offset 24 of the owning list is the end node, and dereferencing it is
        // reported.
        if ((int)node == *(int*)((nint)GetIteratorContainer((_Iterator_base_aux*)a) + 24))
        {
            ReportFileItemIteratorEnd();
        }

        // The file item sits 12 bytes into the node.
        return (CFileView.FileItem*)(node + 12);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorEquals(FileItemList.const_iterator* a, FileItemList.const_iterator* _Right)
    {
        int owner = *(int*)a;
        // Same rule as the other iterator comparisons: matching nonzero owners, then compare node
        // pointers.
        if (owner != 0 && owner == *(int*)_Right)
        {
            return *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4);
        }

        ReportInvalidFileItemIterator();
        return false;
    }

    internal static unsafe sbyte* GetNodeDataPtr(NodeListImpl._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 24);
    }

    internal static unsafe NodeListImpl._Node** GetNodeNextPtr(NodeListImpl._Node* _Pnode)
    {
        return (NodeListImpl._Node**)((nint)_Pnode + 4);
    }

    internal static unsafe void FreeNodeAllocation(NodeAllocatorImpl* a, NodeListImpl._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe FileItemList.const_iterator* InitConstIterator(FileItemList.const_iterator* a, NodeListImpl._Node* _Pnode, FileItemList* _Plist)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            ReportInvalidFileItemIterator();
        }

        *(int*)a = *(int*)_Plist;
        return a;
    }

    internal static unsafe void DestroyNodeTree(FileItemList* a, NodeListImpl._Node* _Rootnode)
    {
        NodeListImpl._Node* ptr = _Rootnode;
        // A nonzero byte at offset 25 marks the sentinel, so calling this with the sentinel frees
        // nothing.
        if (*(sbyte*)((nint)_Rootnode + 25) == 0)
        {
            while (true)
            {
                // The subtree linked at offset 8 is freed recursively, and the walk continues
                // iteratively down the link at offset 0. This limits recursion depth to one side
                // of the tree.
                DestroyNodeTree(a, (NodeListImpl._Node*)(*(int*)((nint)ptr + 8)));
                // The next node is read before the current one is freed, because its links are
                // gone after the delete.
                ptr = (NodeListImpl._Node*)(*(int*)ptr);
                DestroyNodeFileItem(_Rootnode);
                delete(_Rootnode);
                _Rootnode = ptr;
                // The walk stops when the next node is the sentinel.
                if (*(sbyte*)((nint)ptr + 25) != 0)
                {
                    break;
                }
            }
        }
    }

    internal static unsafe void DestroyNodeValue(NodeAllocatorImpl* a, NodeListImpl._Node* _Ptr)
    {
        DestroyNodeFileItem(_Ptr);
    }

    internal static unsafe SortedBuffer* AllocateSortedBuffer(SortedBuffer* a, NativeCopyOps* _Al)
    {
        // Same allocate, back-link and store sequence as AllocateAuxContainer, with the same
        // cleanup if the body throws.
        void* storage = (void*)AllocateAuxCont(1u, 0);
        _Aux_cont* container;
        _Aux_cont* pending = (_Aux_cont*)storage;
        bool constructed = false;
        try
        {
            if (storage != null)
            {
                *(int*)storage = (int)a;
                container = (_Aux_cont*)storage;
                constructed = true;
            }
            else
            {
                container = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(pending, storage);
            }
        }

        *(int*)a = (int)container;
        return a;
    }

    internal static unsafe void DestroyNodeFileItem(NodeListImpl._Node* a)
    {
        // Only the item's string at offset 4 needs destruction. The int key at offset 0 needs
        // none.
        DestroyFileItem((CFileView.FileItem*)((nint)a + 12));
    }

    internal static unsafe void OnPaneSizeChanged(CDockablePane* a, uint b)
    {
    }

    internal static unsafe uint GetDockPaneState(CDockablePane* a)
    {
        return (uint)(*(int*)((nint)a + 756));
    }

    internal static unsafe int GetDockPaneHidden(CDockablePane* a)
    {
        int result;
        // Returns 0 only when both the field at 744 and the field at 752 are nonzero, and 1
        // otherwise.
        if (*(int*)((nint)a + 744) != 0 && *(int*)((nint)a + 752) != 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return result;
    }

    internal static unsafe int GetDefaultDockingFlag(CDockablePane* a)
    {
        // The pane argument is not used. Every pane reads the same shared value.
        return *DefaultDockingFlagPtr;
    }

    internal static unsafe int GetDockPaneFlags(CDockablePane* a)
    {
        return *(int*)((nint)a + 684);
    }

    internal static unsafe int CanDockPane(CDockablePane* a)
    {
        // Returns 1 for every pane, with no check of its state.
        return 1;
    }

    internal static unsafe int CanFloatPane(CDockablePane* a)
    {
        return 1;
    }

    internal static unsafe void ResetTabAreaRects(CDockablePane* a, CRect* rectTabAreaTop, CRect* rectTabAreaBottom)
    {
        // Both tab areas are emptied, so this pane reports no tab regions.
        SetRectEmpty((tagRECT*)rectTabAreaTop);
        SetRectEmpty((tagRECT*)rectTabAreaBottom);
    }

    internal static unsafe void OnPaneActivated(CPane* a, int b)
    {
    }

    internal static unsafe void OnPaneStateChanged(CPane* a, int* b)
    {
    }

    internal static unsafe void OnPaneClosed(CDockablePane* a)
    {
    }

    internal static unsafe int OnPaneMenuResult(CPane* a, int nMenuResult)
    {
        return 1;
    }

    internal static unsafe int OnPaneContextMenu(CPane* a, CMenu* b)
    {
        return 1;
    }

    internal static unsafe CSize* GetPaneMinSize(CPane* a, CSize* b, int bVertDock)
    {
        *b = default(CSize);
        return b;
    }

    internal static unsafe int GetPaneAlignment(CPane* a)
    {
        // Offset 328 is shared with SetPaneExclusive and IsPaneNotExclusive, so a write there
        // changes what all three report.
        return *(int*)((nint)a + 328);
    }

    internal static unsafe void SetPaneExclusive(CPane* a, int bExclusive)
    {
        *(int*)((nint)a + 328) = bExclusive;
    }

    internal static unsafe int IsPaneVisible(CPane* a)
    {
        return 1;
    }

    internal static unsafe int IsPaneNotExclusive(CPane* a)
    {
        // Returns 1 when the field at 328 is zero and 0 for any nonzero value.
        return ((*(int*)((nint)a + 328) == 0) ? 1 : 0);
    }

    internal static unsafe int GetNoPaneIndex(CPane* a)
    {
        // A constant −1 for every pane.
        return -1;
    }

    internal static unsafe int GetPaneId(CPane* a)
    {
        return *(int*)((nint)a + 324);
    }

    internal static unsafe void OnBasePaneEvent(CBasePane* a, int b)
    {
    }

    internal static unsafe int GetDefaultPaneMode(CDockablePane* a)
    {
        return 0;
    }

    internal static unsafe int IsBasePaneEnabled(CBasePane* a)
    {
        return 1;
    }

    internal static unsafe void OnMiniFrameChanged(CBasePane* a, CPaneFrameWnd* pMiniFrame)
    {
    }

    internal static unsafe CSize* GetPaneDockSize(CBasePane* a, CSize* b, int nLength, int bVert)
    {
        *b = default(CSize);
        return b;
    }

    internal static unsafe void OnDividerChanged(CBasePane* a, CPaneDivider* b)
    {
    }

    internal static unsafe void OnBasePaneUpdate(CBasePane* a)
    {
    }

    internal static unsafe void SetPaneAlignment(CBasePane* a, uint dwAlignment)
    {
        *(int*)((nint)a + 108) = (int)dwAlignment;
    }

    internal static unsafe void SetPaneStyle(CBasePane* a, uint dwNewStyle)
    {
        *(int*)((nint)a + 116) = (int)dwNewStyle;
    }

    internal static unsafe void SetPaneStyleEx(CBasePane* a, uint dwNewStyle)
    {
        *(int*)((nint)a + 112) = (int)dwNewStyle;
    }

    internal static unsafe void ReplacePaneAlignment(CBasePane* a, uint dwAlignment)
    {
        *(int*)((nint)a + 112) = (int)((*(int*)((nint)a + 112) & 0xFFFF0FFFu) | dwAlignment);
    }

    internal static unsafe int GetDockPaneIndex(CDockablePane* a)
    {
        return *(int*)((nint)a + 708);
    }

    internal static unsafe int IsBasePaneVisible(CBasePane* a)
    {
        return 1;
    }

    internal static unsafe int HasPaneFlag4(CBasePane* a)
    {
        // Returns the masked value itself, 4 or 0, rather than 1 or 0.
        return *(int*)((nint)a + 116) & 4;
    }

    internal static unsafe int HasPaneFlag8(CBasePane* a)
    {
        // Returns 8 or 0, following the same masking rule.
        return *(int*)((nint)a + 116) & 8;
    }

    internal static unsafe uint GetPaneStyleBits(CBasePane* a)
    {
        return (uint)(*(int*)((nint)a + 116));
    }

    internal static unsafe uint GetPaneStyleExBits(CBasePane* a)
    {
        return (uint)(*(int*)((nint)a + 112));
    }

    internal static unsafe HICON__* GetWindowIconHandle(CWnd* a, int bBigIcon)
    {
        // bBigIcon goes as wParam, and the returned value is reinterpreted as an icon handle.
        return (HICON__*)SendMessageW(*(int*)((nint)a + 32), 127u, (uint)bBigIcon, 0);
    }

    internal static unsafe HICON__* GetPaneIconHandle(CBasePane* a, int bBigIcon)
    {
        // The pane is used directly as a window, so its handle is also read at offset 32.
        return GetWindowIconHandle((CWnd*)a, bBigIcon);
    }

    internal static unsafe void SetPaneState(CBasePane* a, int bState)
    {
        *(int*)((nint)a + 92) = bState;
    }

    internal static unsafe int GetPaneState(CBasePane* a)
    {
        return *(int*)((nint)a + 92);
    }

    internal static unsafe int GetPaneFlags(CBasePane* a)
    {
        return *(int*)((nint)a + 88);
    }

    internal static unsafe CDockSite* GetPaneDockSite(CBasePane* a)
    {
        // The dock site address is stored as a 32-bit int at offset 140.
        return (CDockSite*)(*(int*)((nint)a + 140));
    }

    internal static unsafe int CanClosePane(CDockablePane* a)
    {
        return 1;
    }

    internal static unsafe uint GetPaneAlignmentValue(CBasePane* a)
    {
        return (uint)(*(int*)((nint)a + 108));
    }

    internal static unsafe int CanAutoHidePane(CDockablePane* a)
    {
        return 1;
    }

    internal static unsafe int SetTreeItemState(CTreeCtrl* a, _TREEITEM* hItem, uint nCode)
    {
        return SendMessageW(*(int*)((nint)a + 32), 4354u, nCode, hItem);
    }

    internal static unsafe _TREEITEM* GetTreeParentItem(CTreeCtrl* a, _TREEITEM* hItem)
    {
        return (_TREEITEM*)SendMessageW(*(int*)((nint)a + 32), 4362u, 3u, hItem);
    }

    internal static unsafe _TREEITEM* GetTreeLastVisibleItem(CTreeCtrl* a)
    {
        return (_TREEITEM*)SendMessageW(*(int*)((nint)a + 32), 4362u, 10u, 0);
    }

    internal static unsafe int SelectTreeItem(CTreeCtrl* a, _TREEITEM* hItem)
    {
        return SendMessageW(*(int*)((nint)a + 32), 4363u, 9u, hItem);
    }

    internal static unsafe _TREEITEM* InsertTreeItem(CTreeCtrl* a, tagTVINSERTSTRUCTW* lpInsertStruct)
    {
        return (_TREEITEM*)SendMessageW(*(int*)((nint)a + 32), 4402u, 0u, lpInsertStruct);
    }

    internal static unsafe int GetTreeItemHeight(CTreeCtrl* a)
    {
        return SendMessageW(*(int*)((nint)a + 32), 4380u, 0u, 0);
    }

    internal static unsafe int AddImageListBitmap(CImageList* a, CBitmap* pbmImage, uint crMask)
    {
        // The image list handle sits at offset 4. crMask is passed through unchanged, and a null
        // bitmap becomes a null handle through GetGdiHandleOrNull.
        return AfxImageList_AddMasked(*(int*)((nint)a + 4), (HBITMAP__*)GetGdiHandleOrNull((CGdiObject*)pbmImage), crMask);
    }

    internal static unsafe CImageList* SetTreeImageList(CTreeCtrl* a, int nImageList)
    {
        // The returned image-list handle is wrapped through ImageListFromHandle rather than
        // returned raw.
        return ImageListFromHandle(SendMessageW(*(int*)((nint)a + 32), 4360u, (uint)nImageList, 0));
    }

    internal static unsafe CWaitCursor* BeginWaitCursor(CWaitCursor* a)
    {
        // Passes the value at offset 4 of the module state to AppBeginWaitCursor. The cursor
        // object a is only returned, not modified.
        AppBeginWaitCursor(*(int*)((nint)AfxGetModuleState() + 4));
        return a;
    }

    internal static unsafe int SetTreeItemData(CTreeCtrl* a, _TREEITEM* hItem, uint dwData)
    {
        // Only dwData carries information. Mask 4 is passed and the text, image and state
        // arguments are zero or null.
        return SetTreeItem(a, hItem, 4u, null, 0, 0, 0u, 0u, (int)dwData);
    }

    internal static unsafe int DeleteTreeItem(CTreeCtrl* a, _TREEITEM* hItem)
    {
        return SendMessageW(*(int*)((nint)a + 32), 4353u, 0u, hItem);
    }

    internal static unsafe _TREEITEM* GetTreeChildItem(CTreeCtrl* a, _TREEITEM* hItem)
    {
        return (_TREEITEM*)SendMessageW(*(int*)((nint)a + 32), 4362u, 4u, hItem);
    }

    internal static unsafe _TREEITEM* GetTreeNextItem(CTreeCtrl* a, _TREEITEM* hItem, uint nCode)
    {
        // nCode selects the related item. GetTreeParentItem, GetTreeChildItem and
        // GetTreeLastVisibleItem send the same message with fixed codes 3, 4 and 10.
        return (_TREEITEM*)SendMessageW(*(int*)((nint)a + 32), 4362u, nCode, hItem);
    }

    internal static unsafe _TREEITEM* InsertTreeItemWithText(CTreeCtrl* a, char* lpszItem, int nImage, int nSelectedImage, _TREEITEM* hParent, _TREEITEM* hInsertAfter)
    {
        // Mask 35 is passed with the text and image indexes. State and parameter are zero.
        return InsertTreeItem(a, 35u, lpszItem, nImage, nSelectedImage, 0u, 0u, 0, hParent, hInsertAfter);
    }

    internal static unsafe _IMAGELIST* GetImageListHandle(CImageList* a)
    {
        // A null wrapper maps to a null handle, so SetTreeImageListEx with null sends lParam 0.
        if (a == null)
        {
            return null;
        }

        return (_IMAGELIST*)(*(int*)((nint)a + 4));
    }

    internal static unsafe CImageList* SetTreeImageListEx(CTreeCtrl* a, CImageList* pImageList, int nImageList)
    {
        int lParam = (int)GetImageListHandle(pImageList);
        // The previous image list comes back as a handle and is wrapped through
        // ImageListFromHandle.
        return ImageListFromHandle(SendMessageW(*(int*)((nint)a + 32), 4361u, (uint)nImageList, lParam));
    }

    internal static unsafe void DoAboutDlgDataExchange(CAboutDlg* a, CDataExchange* pDX)
    {
        // Binds four dialog control ids to window objects embedded at offsets 116, 204, 464 and
        // 552.
        DDX_Control(pDX, 2412, (CWnd*)((nint)a + 116));
        DDX_Control(pDX, 1995, (CWnd*)((nint)a + 204));
        DDX_Control(pDX, 2411, (CWnd*)((nint)a + 464));
        DDX_Control(pDX, 1996, (CWnd*)((nint)a + 552));
    }

    internal static unsafe AFX_MSGMAP* GetAboutDlgMessageMap(CAboutDlg* a)
    {
        return GetAboutDlgThisMessageMap();
    }

    internal static unsafe HBITMAP__* SetStaticBitmap(CStatic* a, HBITMAP__* hBitmap)
    {
        // Sends message 370 with the bitmap as lParam, and the returned value is treated as a
        // bitmap handle.
        return (HBITMAP__*)SendMessageW(*(int*)((nint)a + 32), 370u, 0u, hBitmap);
    }

    internal static unsafe HBITMAP__* GetStaticBitmap(CStatic* a)
    {
        return (HBITMAP__*)SendMessageW(*(int*)((nint)a + 32), 371u, 0u, 0);
    }

    internal static double Round(double fA, double fStep)
    {
        // Steps at or below 1E-20, including zero and negative steps, leave fA unchanged, which
        // avoids dividing by zero.
        if (fStep > 1.0000000000000001E-20)
        {
            if (fA > 0.0)
            {
                // Rounds to the nearest multiple of fStep, with halves going up. For example, 7.3
                // with step 0.5 gives floor(7.55 / 0.5) = 15, and 15 · 0.5 = 7.5.
                fA = System.Math.Floor((fStep * 0.5 + fA) / fStep) * fStep;
            }
            else
            {
                // Non-positive values round symmetrically, with halves going down. For example,
                // −2.25 with step 0.5 gives ceil(−5) = −5, and −5 · 0.5 = −2.5.
                fA = System.Math.Ceiling((fA - fStep * 0.5) / fStep) * fStep;
            }
        }

        return fA;
    }

    internal static unsafe CObject* CreateCurvesView()
    {
        // Allocates 132 bytes for the view before construction.
        CCurvesView* ptr = (CCurvesView*)@new(132u);
        // The flag stays false only if ConstructCurvesView throws. In that case finally hands the
        // block to the unwind deleter so the memory is released.
        bool constructed = false;
        CCurvesView* result;
        try
        {
            if (ptr != null)
            {
                result = ConstructCurvesView(ptr);
                constructed = true;
            }
            else
            {
                // A null allocation gives a null result without any construction.
                result = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&DeleteCurvesView), ptr);
            }
        }

        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* GetCurvesViewRuntimeClass()
    {
        return GetCurvesViewThisClass();
    }

    internal static unsafe AFX_MSGMAP* GetCurvesViewMessageMap(CCurvesView* a)
    {
        return GetCurvesViewThisMessageMap();
    }

    internal static unsafe void SetCurvesCount(CCurvesView* a, uint nNewCnt)
    {
        // The contour vector is embedded at offset 88 of the view.
        ContourVector* contours = (ContourVector*)((nint)a + 88);
        // Clearing before resizing means earlier contours are discarded, not kept, and the vector
        // ends with exactly nNewCnt entries.
        ClearContours(contours);
        ResizeContours(contours, nNewCnt);
    }
}
