// Stand-in declarations of the native Windows/MFC/ATL side (types) that the decompiled glue in
// src/Module1*.cs calls; they are never used on this platform.
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

/// <summary>
/// Every struct here declares only a byte size and no fields or methods, unlike the MFC, ATL and
/// Windows types of the same names, which have data members and member functions. Code that reads a
/// field or calls a method on one of these has nothing to reach. The sizes of the Windows structs,
/// such as tagMSG at 28 or tagCREATESTRUCTW at 48, are those of 32-bit builds, where handles and
/// pointers take 4 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct AFX_MSGMAP { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct ArrayAccessor { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct ArrayAccessorWrapper { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct AuxContainerPtr { }
[StructLayout(LayoutKind.Sequential, Size = 636), NativeCppClass] internal struct CAboutDlg { }
[StructLayout(LayoutKind.Sequential, Size = 28), NativeCppClass] internal struct CArchive { }
[StructLayout(LayoutKind.Sequential, Size = 144), NativeCppClass] internal struct CBasePane { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CBitmap { }
[StructLayout(LayoutKind.Sequential, Size = 96), NativeCppClass] internal struct CBradetoDoc { }
[StructLayout(LayoutKind.Sequential, Size = 184), NativeCppClass] internal struct CBradetoView { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CBrush { }
[StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CButton { }
[StructLayout(LayoutKind.Sequential, Size = 648), NativeCppClass] internal struct CColPropDlg { }
[StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CComboBox { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CCommonDialog { }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct CDC { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CDataExchange { }
[StructLayout(LayoutKind.Sequential, Size = 116), NativeCppClass] internal struct CDialog { }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct CDllIsolationWrapperBase { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CDockSite { }
[StructLayout(LayoutKind.Sequential, Size = 760), NativeCppClass] internal struct CDockablePane { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CDockingManager { }
[StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CDocument { }
[StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CEdit { }
[StructLayout(LayoutKind.Sequential, Size = 208), NativeCppClass] internal struct CFindDlg { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CFont { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CFontDialog { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CFrameImpl { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CGdiObject { }
[StructLayout(LayoutKind.Sequential, Size = 260), NativeCppClass] internal struct CHyperLink { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CImageList { }
[StructLayout(LayoutKind.Sequential, Size = 848), NativeCppClass] internal struct CMDIFrameWndEx { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CMFCPopupMenu { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CMFCToolBarButton { }
[StructLayout(LayoutKind.Sequential, Size = 10884), NativeCppClass] internal struct CMainFrame { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CMenu { }
[StructLayout(LayoutKind.Sequential, Size = 1344), NativeCppClass] internal struct CNotesView { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CObject { }
[StructLayout(LayoutKind.Sequential, Size = 332), NativeCppClass] internal struct CPane { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CPaneDivider { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CPaneFrameWnd { }
[StructLayout(LayoutKind.Sequential, Size = 96), NativeCppClass] internal struct CPictureView { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CPoint { }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct CRect { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CRgn { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CRuntimeClass { }
[StructLayout(LayoutKind.Sequential, Size = 124), NativeCppClass] internal struct CScriptOptionsDlg { }
[StructLayout(LayoutKind.Sequential, Size = 148), NativeCppClass] internal struct CScriptView { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CSize { }
[StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CSpinButtonCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CStatic { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CSwitchOffBoolean { }
[StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CToolTipCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CTreeCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 908), NativeCppClass] internal struct CValidationOptionsDlg { }
[StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CView { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CWaitCursor { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CWinApp { }
[StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CWnd { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct ConstCharBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct ContainerA { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct ContainerB { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct ContainerBase { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct ContainerC { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct ContainerHolder { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct DbHandleSlot { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct DocumentData { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct FileItemComparer { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct FileItemContainer { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct GridHandlerSlot { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct HandleSlot { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct KaContainer { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct NativeCopyOps { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct NodeAllocator { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct NodeAllocatorImpl { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct NodeBase { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct NodeHolder { }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct Point2D { }
[StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass] internal struct Rect2D { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct SafeArrayHolder { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct SafeArrayRawHolder { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct SafeArrayWrapper { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct SortedBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 48), NativeCppClass] internal struct Ucs2D { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct UndoManagerSlot { }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct Vector2D { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct HBITMAP__ { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct HBRUSH__ { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct HDC__ { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct HICON__ { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct HMENU__ { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct HRGN__ { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] public struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct IPicture { }
/// <summary>
/// In Windows, GUID has the fields Data1, Data2, Data3 and Data4 in its 16 bytes. Here it is empty,
/// so a GUID value can be passed along by size but none of its parts can be read.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct _IMAGELIST { }
[StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct _TREEITEM { }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct _variant_t { }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct tagVARIANT { }
[StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct tagBITMAP { }
[StructLayout(LayoutKind.Sequential, Size = 48), NativeCppClass] internal struct tagCREATESTRUCTW { }
[StructLayout(LayoutKind.Sequential, Size = 28), NativeCppClass] internal struct tagMSG { }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct tagPOINT { }
/// <summary>
/// In Windows, RECT has the fields left, top, right and bottom. This stub has the 16 bytes but no
/// fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct tagRECT { }
[StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct tagSAFEARRAY { }
[StructLayout(LayoutKind.Sequential, Size = 48), NativeCppClass] internal struct tagTOOLINFOW { }
[StructLayout(LayoutKind.Sequential, Size = 68), NativeCppClass] internal struct tagTVINSERTSTRUCTW { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct AppUnitsPtr { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct EmptyHandleSlot { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct EventsHelperSlot { }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct TypeHandleSlot { }
[StructLayout(LayoutKind.Sequential, Size = 132), NativeCppClass] internal struct CCurvesView { [StructLayout(LayoutKind.Sequential, Size = 72), NativeCppClass] internal struct Contour { } }
[StructLayout(LayoutKind.Sequential, Size = 900), NativeCppClass] internal struct CFileView { [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct FileItem { } }
[StructLayout(LayoutKind.Sequential, Size = 28), NativeCppClass] internal struct FileItemList { [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct const_iterator { } [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct iterator { } }
[StructLayout(LayoutKind.Sequential, Size = 28), NativeCppClass] internal struct IteratorContainer { [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct const_iterator { } }
[StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct ListImpl { [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ListIterator { } [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ListNodeRef { } }
[StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct ListNodeTraits { [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct _Node { } }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct NodeListImpl { [StructLayout(LayoutKind.Sequential, Size = 28), NativeCppClass] internal struct _Node { } }
[StructLayout(LayoutKind.Sequential, Size = 28), NativeCppClass] internal struct CList { [StructLayout(LayoutKind.Sequential, Size = 12), NativeCppClass] internal struct CNode { } }
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct mi { public unsafe bool op_LessThan(mi b) { mi a = this; return *(int*)&a < *(int*)&b; } }
internal partial struct _bstr_t { [StructLayout(LayoutKind.Sequential, Size = 12), NativeCppClass] internal struct Data_t { } }
[StructLayout(LayoutKind.Sequential, Size = 92, CharSet = CharSet.Unicode), NativeCppClass] internal unsafe struct tagLOGFONTW
{
    public int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
    public byte lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
    public fixed char lfFaceName[32];
}
namespace NativeStd
{
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct ContourBufferHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ContourIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ContourIteratorHolder { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct ContourProxy { }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct ContourVector { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct DoubleBufferHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct DoubleIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct DoubleProxy { }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct DoubleVector { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct IntBufferHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct IntIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct IntIteratorHolder { }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct IntVector { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct NativeOrderOps { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct NativeValue { }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct PointIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct PointProxy { }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct PointVector { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct PointerPairOpA { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct PointerPairOpB { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct PointerPairOpC { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct PointerPairOpD { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct TaggedPointBufferHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct TaggedPointIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct TaggedPointIteratorHolder { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct TaggedPointProxy { }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct TaggedPointVector { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct _Aux_cont { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct _Container_base_aux { }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Iterator_base_aux { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct _Nonscalar_ptr_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct _Range_checked_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct _Scalar_ptr_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct forward_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct random_access_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct less { }
    [StructLayout(LayoutKind.Sequential, Size = 28), NativeCppClass] internal struct set { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct _Tree_ptr { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct _Container_base_aux_alloc_real { }
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct TreeNodeAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 28), NativeCppClass] internal struct _Tree { [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct const_iterator { } [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct _Tree_nod { [StructLayout(LayoutKind.Sequential, Size = 20), NativeCppClass] internal struct _Node { } }
}
namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 132), NativeCppClass] internal struct AnsiString { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CComBSTR { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CSimpleStringT { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CStringT { }
    [StructLayout(LayoutKind.Sequential, Size = 260), NativeCppClass] internal struct CA2WEX { }
    /// <summary>
    /// ATL's CImage::DIBOrientation has DIBOR_DEFAULT, DIBOR_BOTTOMUP and DIBOR_TOPDOWN. This stub
    /// keeps only DIBOR_DEFAULT, and its CImage has no members.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 36), NativeCppClass] internal struct CImage { [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass] internal struct CInitGDIPlus { } internal enum DIBOrientation { DIBOR_DEFAULT } }
}
namespace ATL._ATL_SAFE_ALLOCA_IMPL { [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct CAtlSafeAllocBufferManager { [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CAtlSafeAllocBufferNode { } } }
namespace Gdiplus
{
    /// <summary>
    /// GDI+ Status has many codes besides Ok, such as GenericError and InvalidParameter. Here Ok is
    /// the only value, so no failure code can be named.
    /// </summary>
    internal enum Status { Ok }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct EncoderParameters { }
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct GpImage { }
    [StructLayout(LayoutKind.Sequential, Size = 12), NativeCppClass] internal struct Image { }
}
namespace KmUnits { [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass] internal struct IKmAppUnits { } }
namespace Microsoft.VisualC.MFC
{
    [StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CWinFormsControl { }
    [StructLayout(LayoutKind.Sequential, Size = 244), NativeCppClass] internal struct CWinFormsControlSite { }
    [StructLayout(LayoutKind.Sequential, Size = 84), NativeCppClass] internal struct CWinFormsView { }
    public class CWinFormsEventsHelper { public System.Windows.Forms.Control m_pControl; }
}
