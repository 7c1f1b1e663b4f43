// Stand-in declarations of the native Windows/MFC/ATL/CRT side (functions and globals) that the
// decompiled glue in src/Module1*.cs calls; they are never called on this platform.
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// In this stub the pointer fields start as null and NewDocumentType starts at 0, and nothing
    /// declared here assigns any of them, so code that reads them sees those default values until
    /// something else sets them.
    /// </summary>
    internal static CWnd* activeTipWindow;
    internal static int* DefaultDockingFlagPtr;
    internal static int NewDocumentType;
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int SendMessageW(IntPtr hWnd, uint Msg, UIntPtr wParam, nint lParam);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int SendMessageW(IntPtr hWnd, uint Msg, UIntPtr wParam, char* lParam);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int SendMessageW(int hWnd, uint Msg, uint wParam, int lParam);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int SendMessageW(int hWnd, uint Msg, uint wParam, void* lParam);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int SendMessageW(HWND__* hWnd, uint Msg, uint wParam, int lParam);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HICON__* CopyIcon(HICON__* hIcon);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int DestroyCursor(IntPtr hCursor);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HDC__* GetDC(int hWnd);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HWND__* GetFocus();
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HMENU__* GetSubMenu(HMENU__* hMenu, int nPos);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int GetSystemMetrics(int nIndex);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int GetWindowRect(IntPtr hWnd, tagRECT* lpRect);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int InvalidateRect(IntPtr hWnd, tagRECT* lpRect, int bErase);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int IsWindow(HWND__* hWnd);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int IsWindowVisible(HWND__* hWnd);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int KillTimer(IntPtr hWnd, UIntPtr uIDEvent);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HBITMAP__* LoadBitmapW(HINSTANCE__* hInstance, ushort lpBitmapName);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HICON__* LoadCursorW(HINSTANCE__* hInstance, int lpCursorName);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void* LoadImageW(HINSTANCE__* hInst, char* name, uint type, int cx, int cy, uint fuLoad);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HMENU__* LoadMenuW(HINSTANCE__* hInstance, char* lpMenuName);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int MessageBeep(uint uType);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int PtInRect(tagRECT* lprc, tagPOINT pt);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int RedrawWindow(HWND__* hWnd, tagRECT* lprcUpdate, HRGN__* hrgnUpdate, uint flags);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern IntPtr SetCursor(IntPtr hCursor);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int SetRectEmpty(tagRECT* lprc);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern UIntPtr SetTimer(IntPtr hWnd, UIntPtr nIDEvent, uint uElapse, void* lpTimerFunc);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int UpdateWindow(IntPtr hWnd);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern IntPtr CreateFontIndirectW(tagLOGFONTW* lplf);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HRGN__* CreatePolyPolygonRgn(tagPOINT* pptl, int* pc, int cPoly, int iMode);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int DeleteObject(void* ho);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int FillRgn(HDC__* hdc, HRGN__* hrgn, HBRUSH__* hbr);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int GetObjectW(IntPtr h, int c, void* pv);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void* GetStockObject(int i);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int PolyPolyline(HDC__* hdc, tagPOINT* apt, uint* asz, uint csz);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern uint GetLastError();
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HINSTANCE__* GetModuleHandleW(char* lpModuleName);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HINSTANCE__* LoadLibraryW(char* lpLibFileName);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int lstrlenA(sbyte* lpString);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int lstrlenW(char* lpString);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int MultiByteToWideChar(uint CodePage, uint dwFlags, sbyte* lpMultiByteStr, int cbMultiByte, char* lpWideCharStr, int cchWideChar);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int WideCharToMultiByte(uint CodePage, uint dwFlags, char* lpWideCharStr, int cchWideChar, sbyte* lpMultiByteStr, int cbMultiByte, sbyte* lpDefaultChar, int* lpUsedDefaultChar);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int SafeArrayDestroyData(uint psa);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int SafeArrayDestroyDescriptor(void* psa);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int SafeArrayUnaccessData(uint psa);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern char* SysAllocString(char* psz);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void SysFreeString(uint bstrString);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int VarBstrCmp(char* bstrLeft, char* bstrRight, uint lcid, uint dwFlags);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int VariantClear(tagVARIANT* pvarg);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int VariantCopy(tagVARIANT* pvargDest, tagVARIANT* pvargSrc);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void VariantInit(tagVARIANT* pvarg);
    [DllImport("gdiplus.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void GdipFree(void* ptr);
    [DllImport("gdiplus.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern Gdiplus.Status GdipSaveImageToFile(Gdiplus.GpImage* image, char* filename, _GUID* clsidEncoder, Gdiplus.EncoderParameters* encoderParams);
    [DllImport("gdiplus.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void GdiplusShutdown(uint token);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void* @new(uint size);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void delete(void* p);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void delete(int p);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void delete(uint p);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void delete(void* p, void* place);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void free(void* memblock);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void* malloc(uint size);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void* calloc(uint num, uint size);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void* _recalloc(void* memblock, uint num, uint size);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int memmove_s(void* dest, uint numberOfElements, void* src, uint count);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void* AfxGetModuleState();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CWnd* AfxGetMainWnd();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HINSTANCE__* AfxFindResourceHandle(char* lpszName, char* lpszType);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern HINSTANCE__* AfxFindResourceHandle(ushort lpszName, ushort* lpszType);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int AfxImageList_AddMasked(int himl, HBITMAP__* hbmImage, uint crMask);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void AfxThrowArchiveException(int cause, char* lpszArchiveName);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void AfxThrowMemoryException();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void AfxThrowOleException(int sc);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern char* A2WBSTR(sbyte* lp, int nLen);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void _com_issue_error(int hr);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern int _atexit_m(delegate*<void> func);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void ___CxxCallUnwindDelDtor(delegate*<void*, void> pDtor, void* pThis);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void CleanupAtExit();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void FreeAllocation(void* p);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void DDX_Text(CDataExchange* pDX, int nIDC, double* value);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void DDX_Text(CDataExchange* pDX, int nIDC, ATL.StringBuffer* value);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void DDX_Radio(CDataExchange* pDX, int nIDC, int* value);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void DDX_Check(CDataExchange* pDX, int nIDC, int* value);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void DDV_MinMaxDouble(CDataExchange* pDX, double* value, double minVal, double maxVal);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CRuntimeClass* GetDialogClass();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CRuntimeClass* GetPictureViewClass();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CRuntimeClass* GetNotesViewClass();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CRuntimeClass* GetFindDlgThisClass();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CRuntimeClass* GetCurvesViewThisClass();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CRuntimeClass* GetScriptViewThisClass();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetPictureViewThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetNotesViewThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetColPropThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetValidationThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetScriptOptionsThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetHyperLinkThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetFindDlgThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetFileViewThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetAboutDlgThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetCurvesViewThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetScriptViewThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern CPictureView* ConstructPictureView(CPictureView* p);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern CNotesView* ConstructNotesView(CNotesView* p);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern CCurvesView* ConstructCurvesView(CCurvesView* p);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern CScriptView* ConstructScriptView(CScriptView* p);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void DeleteCurvesView(void* p);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void ReleaseScriptViewMemory(void* p);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int CompareStrings(ATL.StringBuffer* str, char* psz);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int StringCompare(ATL.StringBuffer* str, char* psz);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern bool StringLess(ATL.StringBuffer* str1, ATL.StringBuffer* str2);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern char* GetStringPointer(ConstCharBuffer* str);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern char* GetBufferString(ConstCharBuffer* str);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void DestroyString(ATL.StringBuffer* str);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ConvertToAnsi(ATL.AnsiString* str, char* psz, uint nConvertCodePage);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int AttachGdiObject(CGdiObject* obj, void* hObject);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CGdiObject* FontFromHandle(int hFont);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CImageList* ImageListFromHandle(int hImageList);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CDC* CdcFromHandle(HDC__* hDC);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CWnd* WindowFromHandle(HWND__* hWnd);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern CWnd* GetParentWindow(CWnd* wnd);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int IsKindOfClass(CObject* obj, CRuntimeClass* pClass);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern HWND__* GetWindowHandle(CWnd* wnd);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int EnableControl(CWnd* wnd, int bEnable);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern CWnd* SetWndFocus(CWnd* wnd);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int CallDefaultWindowProc(CWnd* wnd);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int DestroyWindowBase(CWnd* wnd);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int PreTranslateMessageBase(CWnd* wnd, tagMSG* pMsg);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void DismissTipWindow(CWnd* wnd);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int InitDialogById(CDialog* dialog, char* lpszTemplateName, CWnd* pParentWnd);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int OpenLink(CHyperLink* link, char* lpszLink, int nShowCmd);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ReportLinkError(CHyperLink* link, int nError);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern uint ReadArchive(CArchive* ar, void* lpBuf, uint nMax);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void WriteArchive(CArchive* ar, void* lpBuf, uint nMax);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ReleaseAccessorData(ArrayAccessor* accessor);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ReleaseWrapperData(ArrayAccessorWrapper* wrapper);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void CreateSafeArray(SafeArrayHolder* holder, int size);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void CreateSafeArrayRaw(SafeArrayRawHolder* holder, int size);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void AppBeginWaitCursor(int app);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern _TREEITEM* InsertTreeItem(CTreeCtrl* tree, uint nMask, char* lpszItem, int nImage, int nSelectedImage, uint nState, uint nStateMask, int lParam, _TREEITEM* hParent, _TREEITEM* hInsertAfter);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int SetTreeItem(CTreeCtrl* tree, _TREEITEM* hItem, uint nMask, char* lpszItem, int nImage, int nSelectedImage, uint nState, uint nStateMask, int lParam);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int TreeItemHasChildren(CTreeCtrl* tree, _TREEITEM* hItem);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void FillFileView(CFileView* view);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void FillFolderTree(CFileView* view, _TREEITEM* hFolder);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void OnDockablePaneSetFocus(CDockablePane* pane, CWnd* pOldWnd);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void DestroyFileItemList(FileItemList* list);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void TidyContainer(IteratorContainer* container);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern bool IteratorsEqual(IteratorContainer.const_iterator* left, IteratorContainer.const_iterator* right);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void EraseAllListNodes(ListImpl* list);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern NativeStd._Container_base_aux* GetIteratorContainer(NativeStd._Iterator_base_aux* iterator);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern NativeStd._Aux_cont* AllocateContainerNode(uint count, int hint);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern NativeStd._Aux_cont* AllocateAuxCont(uint count, int hint);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern NativeStd._Aux_cont* AllocateAuxContainer(uint count, int hint);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern Point2D* AllocatePoints(uint count, int hint);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern CCurvesView.Contour* AllocateContours(uint count, int hint);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double* AllocateDoubles(uint count, int hint);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int* AllocateInts(uint count, int hint);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern tagPOINT* AllocateTaggedPoints(uint count, int hint);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern Point2D* CopyPoints(Point2D* first, Point2D* last, Point2D* dest);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double* CopyDoubles(double* first, double* last, double* dest);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern Point2D* UninitCopyRange(Point2D* first, Point2D* last, Point2D* dest, NativeStd.NativeOrderOps* al);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern Point2D* UninitializedCopyPoints(Point2D* first, Point2D* last, Point2D* dest, NativeStd.NativeOrderOps* al);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern Point2D* UninitializedCopyPointIterators(NativeStd.PointIterator first, NativeStd.PointIterator last, Point2D* dest, NativeStd.NativeOrderOps* al);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double* UninitializedCopyDoubles(double* first, double* last, double* dest, NativeStd.PointerPairOpD* al);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double* UninitializedCopyDoubleIterators(NativeStd.DoubleIterator first, NativeStd.DoubleIterator last, double* dest, NativeStd.PointerPairOpD* al);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern CCurvesView.Contour* UninitializedCopyContours(CCurvesView.Contour* first, CCurvesView.Contour* last, CCurvesView.Contour* dest, NativeStd.PointerPairOpA* al);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void UninitFillPoints(Point2D* first, uint count, Point2D* value, NativeStd.NativeOrderOps* al);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void UninitializedFillTaggedPoints(tagPOINT* first, uint count, tagPOINT* value, NativeStd.PointerPairOpC* al);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void UninitializedFillContours(CCurvesView.Contour* first, uint count, CCurvesView.Contour* value, NativeStd.PointerPairOpA* al);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ClearPoints(NativeStd.PointVector* vector);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ClearDoubles(NativeStd.DoubleVector* vector);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ClearContours(NativeStd.ContourVector* vector);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ResizePoints(NativeStd.PointVector* vector, uint newSize);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ResizeDoubles(NativeStd.DoubleVector* vector, uint newSize, double value);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ResizeContours(NativeStd.ContourVector* vector, uint newSize);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void DestroyContour(CCurvesView.Contour* contour);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void CopyConstructContour(CCurvesView.Contour* contour, CCurvesView.Contour* source);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReportInvalidIterator();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReportIteratorAtEnd();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReportInvalidListIterator();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReportListIteratorEnd();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReportInvalidVectorIterator();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReportVectorIteratorOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReportInvalidFileItemIterator();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReportFileItemIteratorEnd();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowVectorOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowVectorTooLong();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowDoubleVectorOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowDoubleIndexOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowDoubleIteratorOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowDoubleLengthError();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowInvalidDoubleIterator();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowContourIndexOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowContourIteratorOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowContourLengthError();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowInvalidContourIterator();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowIntIndexOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowIntIteratorOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowIntLengthError();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowInvalidIntIterator();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowTaggedPointIndexOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowTaggedPointIteratorOutOfRange();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowTaggedPointLengthError();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ThrowInvalidTaggedPointIterator();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void CopyConstructString(ATL.StringBuffer* str, ATL.StringBuffer* source);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void AddRefBstr(_bstr_t* bstr);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void ReleaseBstr(_bstr_t* bstr);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern _bstr_t.Data_t* InitDataBstrConcat(_bstr_t.Data_t* data, _bstr_t* s1, _bstr_t* s2);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern sbyte* ConvertBSTRToString(char* pSrc);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern char* ConvertStringToBSTR(sbyte* pSrc);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CRuntimeClass* GetMainFrameThisClass();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CRuntimeClass* GetDocThisClass();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CRuntimeClass* GetViewThisClass();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetMainFrameThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetDocThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern AFX_MSGMAP* GetViewThisMessageMap();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void eqq(CMDIFrameWndEx* frame);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void UpdateMDITabbedBarsIcons(CMDIFrameWndEx* frame);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int OnShowCustomizePane(CFrameImpl* impl, CMFCPopupMenu* pMenuPane, uint uiToolbarID);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void EnablePaneContextMenu(CDockingManager* manager, int bEnable, uint uiCustomizeCmd, ATL.StringBuffer* strCustomizeLabel, int bContextMenuShowsToolbarsOnly);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern CMenu* MenuFromHandle(HMENU__* hMenu);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int AttachMenu(CMenu* menu, HMENU__* hMenu);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern void FreeDataChain(int pBlocks);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void UpdateBitmapInfo(ATL.CImage* image, ATL.CImage.DIBOrientation eOrientation);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern CBradetoDoc* ConstructBradetoDoc(CBradetoDoc* document);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void DestroyCommonDialog(CCommonDialog* dialog);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int OnNewDocumentBase(CDocument* document);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void DestroyTree(NativeStd._Tree* tree);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReportInvalidTreeIterator();
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern NativeStd._Tree_nod._Node* LowerBoundNode(NativeStd._Tree* tree, ATL.CStringT* keyval);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int CompareStringT(ATL.CStringT* str, char* psz);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern char* GetSimpleString(ATL.CSimpleStringT* str);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void DestroyStringT(ATL.CStringT* str);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern CBradetoView* ConstructBradetoView(CBradetoView* view);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern int PreCreateWindowBase(Microsoft.VisualC.MFC.CWinFormsView* view, tagCREATESTRUCTW* cs);
    [DllImport("mfc90u.dll", CallingConvention = CallingConvention.ThisCall)]
    public static extern void dki(CBradetoView* view, uint nIDEvent, int bSet);
}
