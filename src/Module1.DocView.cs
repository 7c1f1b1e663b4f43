/*
 * Native helpers for an MFC document/view program that mixes native and managed code. They cover
 * ANSI/wide string conversion into fixed inline buffers with heap fallback, overflow-checked
 * arithmetic, GDI+ image and start-up bookkeeping, red-black tree node access, BSTR wrappers,
 * frame-window hooks, and document and view creation and update routing. Native objects are
 * reached through 32-bit pointers stored as ints at fixed byte offsets. Managed objects such as
 * the database, undo manager and grid handler are reached through GCHandle slots. A slot must be
 * filled by its Alloc method before its Set or Get method is used, and a conversion buffer must be
 * set up by InitFromAnsi before FreeAnsiBuffer runs.
 */
using Bradeto;

unsafe partial class Module1
{
    /// <summary>
    /// Points the buffer's first int at its own inline storage, 4 bytes in, then converts psz into
    /// it. AssignFromAnsi moves the pointer to the heap only when the text needs more than 128 wide
    /// characters.
    /// </summary>
    internal static ATL.CA2WEX* InitFromAnsi(ATL.CA2WEX* buffer, sbyte* psz, uint nCodePage)
    {
        *(int*)buffer = unchecked((int)((nint)buffer + 4));
        AssignFromAnsi(buffer, psz, nCodePage);
        return buffer;
    }
    internal static void FreeAnsiBuffer(ATL.CA2WEX* buffer)
    {
        // The pointer differs from buffer + 4 only after EnsureWideBuffer moved it to the heap.
        // Only that case is freed, because the inline storage belongs to the buffer itself.
        char* text = (char*)(*(int*)buffer);
        if ((nint)text != (nint)buffer + 4)
        {
            free((void*)text);
        }
    }
    /// <summary>
    /// Converts psz into target, reusing the same inline-or-heap layout as the wide buffer: the
    /// pointer is at offset 0 and 128 bytes of inline storage start at offset 4. A null psz stores
    /// a null pointer and converts nothing.
    /// </summary>
    internal static void ConvertWideToAnsi(ATL.AnsiString* target, char* psz, uint nConvertCodePage)
    {
        int length;
        int size;
        int converted;
        if (psz == null)
        {
            *(int*)target = 0;
        }
        else
        {
            // The +1 makes the conversion include the terminating null, so the output comes out
            // null-terminated.
            length = lstrlenW(psz) + 1;
            // The first guess allows 4 bytes per wide character. For example, "abc" gives length 4
            // and size 16, which fits the 128-byte inline storage, so no heap allocation happens.
            size = length * 4;
            EnsureAnsiBuffer((sbyte**)target, size, (sbyte*)((nint)target + 4), 128);
            converted = WideCharToMultiByte(nConvertCodePage, 0, psz, length, (sbyte*)(*(int*)target), size, null, null);
            if (converted == 0)
            {
                // On error 122 from the first attempt, the code asks WideCharToMultiByte for the
                // exact byte count by passing a null output buffer. It then regrows the buffer and
                // converts again. Any other error goes straight to the throw.
                if (GetLastError() == 122)
                {
                    size = WideCharToMultiByte(nConvertCodePage, 0, psz, length, null, 0, null, null);
                    EnsureAnsiBuffer((sbyte**)target, size, (sbyte*)((nint)target + 4), 128);
                    converted = WideCharToMultiByte(nConvertCodePage, 0, psz, length, (sbyte*)(*(int*)target), size, null, null);
                }
                if (converted == 0)
                {
                    // Still zero means either the retry also failed or the first error was not
                    // 122. ThrowLastWin32Error turns the thread's last error into an exception.
                    ThrowLastWin32Error();
                }
            }
        }
    }
    internal static void AssignFromAnsi(ATL.CA2WEX* buffer, sbyte* psz, uint nCodePage)
    {
        int length;
        int converted;
        int size;
        if (psz == null)
        {
            *(int*)buffer = 0;
        }
        else
        {
            // The count includes the null terminator. The inline storage of 128 wide characters
            // serves text of up to 127 characters.
            length = lstrlenA(psz) + 1;
            EnsureWideBuffer((char**)buffer, length, (char*)((nint)buffer + 4), 128);
            // The output capacity passed is length in wide characters, one per input byte. The
            // retry below is needed only if that guess is too small.
            converted = MultiByteToWideChar(nCodePage, 0, psz, length, (char*)(*(int*)buffer), length);
            if (converted == 0)
            {
                if (GetLastError() == 122)
                {
                    size = MultiByteToWideChar(nCodePage, 0, psz, length, null, 0);
                    EnsureWideBuffer((char**)buffer, size, (char*)((nint)buffer + 4), 128);
                    converted = MultiByteToWideChar(nCodePage, 0, psz, length, (char*)(*(int*)buffer), size);
                }
                if (converted == 0)
                {
                    ThrowLastWin32Error();
                }
            }
        }
    }
    /// <summary>
    /// Makes *ppBuff point to storage for nLength elements of one byte each. At or below
    /// nFixedBufferLength it uses the caller's inline pszFixedBuffer; above that it uses the heap.
    /// A null ppBuff, a null fixed buffer or a negative length raises an error before anything
    /// changes.
    /// </summary>
    internal static void EnsureAnsiBuffer(sbyte** ppBuff, int nLength, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        uint current;
        sbyte* resized;
        if (ppBuff == null)
        {
            ThrowIfFailed(-2147024809);
        }
        if (nLength < 0)
        {
            ThrowIfFailed(-2147024809);
        }
        if (pszFixedBuffer == null)
        {
            ThrowIfFailed(-2147024809);
        }
        // The pointer is stored as a 32-bit int. Comparing it with pszFixedBuffer tells the method
        // whether it currently owns heap memory.
        current = (uint)(*(int*)ppBuff);
        if ((int)current != (nint)pszFixedBuffer)
        {
            // Heap to larger heap keeps the contents through _recalloc. If the new length fits
            // inline, the heap block is freed and the pointer returns to the fixed buffer; the old
            // contents are not copied there.
            if (nLength > nFixedBufferLength)
            {
                resized = (sbyte*)_recalloc((void*)current, (uint)nLength, 1u);
                if (resized == null)
                {
                    ThrowIfFailed(-2147024882);
                }
                *(int*)ppBuff = (int)resized;
            }
            else
            {
                free((void*)current);
                *(int*)ppBuff = (int)pszFixedBuffer;
            }
        }
        else if (nLength > nFixedBufferLength)
        {
            *(int*)ppBuff = (int)calloc((uint)nLength, 1u);
        }
        else
        {
            *(int*)ppBuff = (int)pszFixedBuffer;
        }
        // A null result from calloc in the inline-to-heap branch is caught here, so every branch
        // raises the same out-of-memory error on failure.
        if (*(int*)ppBuff == 0)
        {
            ThrowIfFailed(-2147024882);
        }
    }
    /// <summary>
    /// Each of these four comparers forwards to the key type's op_LessThan, so ordered containers
    /// can use them as plain functions.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool LessThanProfileKey(ProfileKey _Left, ProfileKey _Right)
    {
        return _Left.op_LessThan(_Right);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool LessThanMaterialKey(MaterialKey _Left, MaterialKey _Right)
    {
        return _Left.op_LessThan(_Right);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool LessThanCombinationKey(CombinationKey _Left, CombinationKey _Right)
    {
        return _Left.op_LessThan(_Right);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool LessThanMi(mi _Left, mi _Right)
    {
        return _Left.op_LessThan(_Right);
    }
    /// <summary>
    /// Same rules as EnsureAnsiBuffer, but each element is 2 bytes, so the sizes passed to calloc
    /// and _recalloc are counts of wide characters.
    /// </summary>
    internal static void EnsureWideBuffer(char** ppBuff, int nLength, char* pszFixedBuffer, int nFixedBufferLength)
    {
        uint current;
        char* resized;
        if (ppBuff == null)
        {
            ThrowIfFailed(-2147024809);
        }
        if (nLength < 0)
        {
            ThrowIfFailed(-2147024809);
        }
        if (pszFixedBuffer == null)
        {
            ThrowIfFailed(-2147024809);
        }
        current = (uint)(*(int*)ppBuff);
        if ((int)current != (nint)pszFixedBuffer)
        {
            if (nLength > nFixedBufferLength)
            {
                resized = (char*)_recalloc((void*)current, (uint)nLength, 2u);
                if (resized == null)
                {
                    ThrowIfFailed(-2147024882);
                }
                *(int*)ppBuff = (int)resized;
            }
            else
            {
                free((void*)current);
                *(int*)ppBuff = (int)pszFixedBuffer;
            }
        }
        else if (nLength > nFixedBufferLength)
        {
            *(int*)ppBuff = (int)calloc((uint)nLength, 2u);
        }
        else
        {
            *(int*)ppBuff = (int)pszFixedBuffer;
        }
        if (*(int*)ppBuff == 0)
        {
            ThrowIfFailed(-2147024882);
        }
    }
    /// <summary>
    /// Turns GetLastError into an HRESULT and raises it through ThrowIfFailed.
    /// </summary>
    internal static void ThrowLastWin32Error()
    {
        uint error;
        uint hresult;
        error = GetLastError();
        // Zero, and values already negative as an int, pass through unchanged. A last error of
        // zero therefore reaches ThrowIfFailed as success.
        if ((int)error <= 0)
        {
            hresult = error;
        }
        else
        {
            // Keeps the low 16 bits and adds the 0x8007 facility/severity prefix. For example,
            // error 5 becomes 2147942405, which is -2147024891 as an int.
            hresult = error & 65535u | 2147942400u;
        }
        ThrowIfFailed(unchecked((int)hresult));
    }
    internal static CRuntimeClass* GetMainFrameRuntimeClass()
    {
        return GetMainFrameThisClass();
    }
    internal static AFX_MSGMAP* GetMessageMap(CMainFrame* frame)
    {
        return GetMainFrameThisMessageMap();
    }
    /// <summary>
    /// Uses resource id 162 when bHiColorIcons is nonzero and 161 otherwise.
    /// </summary>
    internal static void SetFrameIcons(CMainFrame* frame, int bHiColorIcons)
    {
        HICON__* icon;
        int iconId;
        if (bHiColorIcons == 0)
        {
            iconId = 161;
        }
        else
        {
            iconId = 162;
        }
        // The instance handle is read from offset 12 of the module state. The icon size comes from
        // system metrics 49 and 50.
        icon = (HICON__*)LoadImageW((HINSTANCE__*)(*(int*)((nint)AfxGetModuleState() + 12)), (char*)(ushort)iconId, 1u, GetSystemMetrics(49), GetSystemMetrics(50), 0u);
        // The window lives at offset 10800 inside the frame. Passing 0 as bBigIcon sets the small
        // icon, and the tabbed MDI bars are then refreshed to pick it up.
        SetWindowIcon((CWnd*)((nint)frame + 10800), icon, 0);
        UpdateMDITabbedBarsIcons((CMDIFrameWndEx*)frame);
    }
    internal static void ResetFrameLayout(CMainFrame* frame)
    {
        eqq((CMDIFrameWndEx*)frame);
    }
    /// <summary>
    /// These two return 1 for every argument, so no pane or pane frame is ever refused.
    /// </summary>
    internal static int CanDockPane(CMDIFrameWndEx* frame, CDockablePane* pane)
    {
        return 1;
    }
    internal static int CanDockPaneFrame(CMDIFrameWndEx* frame, CPaneFrameWnd* paneFrame)
    {
        return 1;
    }
    /// <summary>
    /// Returns 1 for every menu and pane.
    /// </summary>
    internal static int AllowPopupMenu(CMDIFrameWndEx* frame, CMFCPopupMenu* popupMenu, CPane* pane)
    {
        return 1;
    }
    /// <summary>
    /// Draws nothing, and the next method leaves both rectangles unchanged.
    /// </summary>
    internal static void DrawMenuImage(CMDIFrameWndEx* frame, CDC* dc, CMFCPopupMenu* popupMenu, CRect* rect)
    {
    }
    internal static void AdjustMenuRect(CMDIFrameWndEx* frame, CRect* rect, CRect* adjusted)
    {
    }
    /// <summary>
    /// These three return 0 for every argument.
    /// </summary>
    internal static int IsToolbarCustomizable(CMDIFrameWndEx* frame, CDC* dc)
    {
        return 0;
    }
    internal static int GetToolbarButtonInfo(CMDIFrameWndEx* frame, CMFCToolBarButton* button, ATL.StringBuffer* text)
    {
        return 0;
    }
    internal static int GetToolbarTooltipInfo(CMDIFrameWndEx* frame, CMFCToolBarButton* button, tagTOOLINFOW* toolInfo)
    {
        return 0;
    }
    /// <summary>
    /// Forwards to the frame implementation embedded at offset 788 and reports 1 whatever that call
    /// did.
    /// </summary>
    internal static int ShowPopupToolbar(CMDIFrameWndEx* frame, CMFCPopupMenu* pMenuPane, uint uiToolbarID)
    {
        OnShowCustomizePane((CFrameImpl*)((nint)frame + 788), pMenuPane, uiToolbarID);
        return 1;
    }
    /// <summary>
    /// Returns the raw int stored at offset 268 of the frame.
    /// </summary>
    internal static int GetFrameFlags(CMDIFrameWndEx* frame)
    {
        return *(int*)((nint)frame + 268);
    }
    /// <summary>
    /// The window handle is read from offset 32 of the CWnd. The same offset is used by
    /// RedrawWindowRegion and SetWindowIcon.
    /// </summary>
    internal static int IsWindowShown(CWnd* window)
    {
        int visible;
        visible = IsWindowVisible((HWND__*)(*(int*)((nint)window + 32)));
        return visible;
    }
    /// <summary>
    /// Returns null for a null menu; otherwise returns the handle stored at offset 4.
    /// </summary>
    internal static HMENU__* GetMenuHandle(CMenu* menu)
    {
        HMENU__* handle;
        if (menu == null)
        {
            handle = null;
        }
        else
        {
            handle = (HMENU__*)(*(int*)((nint)menu + 4));
        }
        return handle;
    }
    /// <summary>
    /// Unlike GetMenuHandle, this reads offset 4 without a null check, so menu must not be null.
    /// MenuFromHandle wraps the sub-menu handle in a CMenu object.
    /// </summary>
    internal static CMenu* GetSubMenuAt(CMenu* menu, int nPos)
    {
        CMenu* subMenu;
        HMENU__* subMenuHandle;
        subMenuHandle = GetSubMenu((HMENU__*)(*(int*)((nint)menu + 4)), nPos);
        subMenu = MenuFromHandle(subMenuHandle);
        return subMenu;
    }
    internal static int LoadMenuResource(CMenu* menu, uint nIDResource)
    {
        HINSTANCE__* instance;
        HMENU__* loadedMenu;
        ushort resourceId;
        int attached;
        // Only the low 16 bits of nIDResource are kept. That value is then used as an integer
        // resource name, both for finding the module with resource type 4 and for LoadMenuW.
        resourceId = (ushort)nIDResource;
        instance = AfxFindResourceHandle((char*)resourceId, (char*)4);
        loadedMenu = LoadMenuW(instance, (char*)resourceId);
        attached = AttachMenu(menu, loadedMenu);
        return attached;
    }
    /// <summary>
    /// prgnUpdate may be null. GetGdiHandleOrNull then yields a null region and RedrawWindow falls
    /// back to the rectangle.
    /// </summary>
    internal static int RedrawWindowRegion(CWnd* window, tagRECT* lpRectUpdate, CRgn* prgnUpdate, uint flags)
    {
        int result;
        HRGN__* region;
        region = (HRGN__*)GetGdiHandleOrNull((CGdiObject*)prgnUpdate);
        result = RedrawWindow((HWND__*)(*(int*)((nint)window + 32)), lpRectUpdate, region, flags);
        return result;
    }
    /// <summary>
    /// Sends message 128 with bBigIcon as wParam and the icon as lParam, and returns whatever
    /// handle the window answers with.
    /// </summary>
    internal static HICON__* SetWindowIcon(CWnd* window, HICON__* hIcon, int bBigIcon)
    {
        HICON__* previous;
        previous = (HICON__*)SendMessageW((HWND__*)(*(int*)((nint)window + 32)), 128u, (uint)bBigIcon, (int)hIcon);
        return previous;
    }
    internal static void ClearNodeList(CList* list)
    {
        CList.CNode* node;
        // Follows the first int of each node, starting at the pointer stored at offset 4, until it
        // finds a null link.
        node = (CList.CNode*)(*(int*)((nint)list + 4));
        if (node != null)
        {
            do
            {
                node = (CList.CNode*)(*(int*)node);
            } while (node != null);
        }
        *(int*)((nint)list + 12) = 0;
        *(int*)((nint)list + 16) = 0;
        *(int*)((nint)list + 8) = 0;
        *(int*)((nint)list + 4) = 0;
        // After the fields at offsets 4 through 16 are zeroed, the chain pointer at offset 20 is
        // handed to FreeDataChain and then cleared.
        FreeDataChain(*(int*)((nint)list + 20));
        *(int*)((nint)list + 20) = 0;
    }
    /// <summary>
    /// Writes the sum only when it fits in 32 bits; otherwise returns the error code and leaves
    /// *ptResult as it was. For example, 4294967290 + 10 fails because 5 &lt; 10.
    /// </summary>
    internal static int TryAddUInt(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
        {
            return -2147024809;
        }
        *(int*)ptResult = unchecked((int)(tLeft + tRight));
        return 0;
    }
    /// <summary>
    /// Same overflow test as TryAddUInt, but it raises the error through ThrowIfFailed instead of
    /// returning it.
    /// </summary>
    internal static uint CheckedAddUInt(uint tLeft, uint tRight)
    {
        uint sum = 0;
        if (uint.MaxValue - tLeft >= tRight)
        {
            sum = tLeft + tRight;
        }
        else
        {
            ThrowIfFailed(-2147024809);
        }
        return sum;
    }
    /// <summary>
    /// Takes the requested size from the heap with an 8-byte header in front. The header links the
    /// block into a singly linked list whose head is the allocator's first int.
    /// </summary>
    internal static void* AllocateFromAlloca(ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager* allocator, uint nRequestedSize)
    {
        void* result;
        uint size;
        ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager.CAtlSafeAllocBufferNode* node;
        // An overflowing size raises an error here, before malloc runs. For example, a request of
        // 100 allocates 108 bytes.
        size = CheckedAddUInt(nRequestedSize, 8);
        // On malloc failure the method returns null and leaves the list untouched.
        node = (ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager.CAtlSafeAllocBufferNode*)malloc(size);
        if (node == null)
        {
            result = null;
        }
        else
        {
            *(int*)node = *(int*)allocator;
            *(int*)allocator = (int)node;
            // The new node is pushed at the head of the list, and the caller gets the address just
            // past the header.
            result = (void*)((nint)node + 8);
        }
        return result;
    }
    /// <summary>
    /// Compares the two 16-byte GUIDs byte by byte and returns 1 only when all 16 bytes match. It
    /// stops at the first byte that differs in either direction.
    /// </summary>
    internal static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        int result = 0;
        nint offset;
        byte leftByte;
        byte rightByte;
        uint remaining;
        _GUID* right;
        remaining = 16;
        right = rguid2;
        leftByte = *(byte*)rguid1;
        rightByte = *(byte*)right;
        if (leftByte >= rightByte)
        {
            // offset lets the loop advance only right and read the matching left byte at right +
            // offset.
            offset = (nint)rguid1 - (nint)right;
            while (true)
            {
                if (leftByte > rightByte)
                {
                    break;
                }
                // Reaching the last byte without a mismatch means every byte was equal.
                if (remaining == 1)
                {
                    result = 1;
                    break;
                }
                --remaining;
                right = (_GUID*)((nint)right + 1);
                leftByte = *(byte*)((nint)right + offset);
                rightByte = *(byte*)right;
                if (leftByte < rightByte)
                {
                    break;
                }
            }
        }
        return result;
    }
    internal static void FreeGdiplusMemory(void* in_pVoid)
    {
        GdipFree(in_pVoid);
    }
    /// <summary>
    /// On failure the status is also stored at offset 8 of the image before being returned, and
    /// success returns Ok.
    /// </summary>
    internal static Gdiplus.Status SaveImageToFile(Gdiplus.Image* image, char* filename, _GUID* clsidEncoder, Gdiplus.EncoderParameters* encoderParams)
    {
        Gdiplus.Status result;
        Gdiplus.Status status;
        status = GdipSaveImageToFile((Gdiplus.GpImage*)(*(int*)((nint)image + 4)), filename, clsidEncoder, encoderParams);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((nint)image + 8) = (int)status;
            result = status;
        }
        else
        {
            result = Gdiplus.Status.Ok;
        }
        return result;
    }
    /// <summary>
    /// Stores the loaded handle at offset 4 with no null check, then lets UpdateBitmapInfo fill in
    /// the rest of the image fields.
    /// </summary>
    internal static void LoadBitmapFromResource(ATL.CImage* image, HINSTANCE__* hInstance, char* pszResourceName)
    {
        *(int*)((nint)image + 4) = (int)LoadImageW(hInstance, pszResourceName, 0u, 0, 0, 8192u);
        UpdateBitmapInfo(image, ATL.CImage.DIBOrientation.DIBOR_DEFAULT);
    }
    /// <summary>
    /// Returns the bitmap handle and resets the image fields, setting offset 32 to -1 and the
    /// others to 0. The image no longer refers to the handle, so deleting it is up to the caller.
    /// </summary>
    internal static HBITMAP__* DetachBitmap(ATL.CImage* image)
    {
        int bitmap;
        bitmap = *(int*)((nint)image + 4);
        *(int*)((nint)image + 4) = 0;
        *(int*)((nint)image + 8) = 0;
        *(int*)((nint)image + 12) = 0;
        *(int*)((nint)image + 16) = 0;
        *(int*)((nint)image + 24) = 0;
        *(int*)((nint)image + 20) = 0;
        *(int*)((nint)image + 32) = -1;
        *(sbyte*)((nint)image + 29) = 0;
        *(sbyte*)((nint)image + 28) = 0;
        return (HBITMAP__*)bitmap;
    }
    /// <summary>
    /// Does nothing when no bitmap is attached. Otherwise it detaches the handle first, so the
    /// image fields are reset before DeleteObject runs.
    /// </summary>
    internal static void DestroyBitmap(ATL.CImage* image)
    {
        void* bitmap;
        if (*(int*)((nint)image + 4) != 0)
        {
            bitmap = DetachBitmap(image);
            DeleteObject(bitmap);
        }
    }
    /// <summary>
    /// A critical section lives at offset 4, the start-up token at offset 0 and a use count at
    /// offset 28. All three methods below work on that layout.
    /// </summary>
    internal static void ShutdownGdiplus(ATL.CImage.CInitGDIPlus* init)
    {
        uint token;
        ATL.CImage.CInitGDIPlus* section;
        section = (ATL.CImage.CInitGDIPlus*)((nint)init + 4);
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)section);
        // GdiplusShutdown runs only when a token is present. The token is then zeroed, so a second
        // call does nothing.
        token = (uint)(*(int*)init);
        if (token != 0)
        {
            GdiplusShutdown(token);
        }
        *(int*)init = 0;
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)section);
    }
    /// <summary>
    /// Decrements the use count under the lock and shuts GDI+ down when it reaches zero.
    /// ShutdownGdiplus enters the same critical section again, which a Win32 critical section
    /// allows on the same thread.
    /// </summary>
    internal static void ReleaseGdiplusRef(ATL.CImage.CInitGDIPlus* init)
    {
        ATL.CImage.CInitGDIPlus* section;
        section = (ATL.CImage.CInitGDIPlus*)((nint)init + 4);
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)section);
        --*(int*)((nint)init + 28);
        if (*(int*)((nint)init + 28) == 0)
        {
            ShutdownGdiplus(init);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)section);
    }
    /// <summary>
    /// Increments the use count at offset 28 under the lock. Each call must be balanced by one
    /// ReleaseGdiplusRef.
    /// </summary>
    internal static void AddRefGdiplus(ATL.CImage.CInitGDIPlus* init)
    {
        ATL.CImage.CInitGDIPlus* section;
        section = (ATL.CImage.CInitGDIPlus*)((nint)init + 4);
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)section);
        ++*(int*)((nint)init + 28);
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)section);
    }
    /// <summary>
    /// Passes the context-menu settings to the docking manager at offset 292. It then stores the
    /// toolbar menu entry id and the view-menu flag in the frame implementation at offset 788, at
    /// its offsets 24 and 56.
    /// </summary>
    internal static void SetCustomizeOptions(CMDIFrameWndEx* frame, int bEnable, uint uiCustomizeCmd, ATL.StringBuffer* strCustomizeLabel, uint uiViewToolbarsMenuEntryID, int bContextMenuShowsToolbarsOnly, int bViewMenuShowsToolbarsOnly)
    {
        EnablePaneContextMenu((CDockingManager*)((nint)frame + 292), bEnable, uiCustomizeCmd, strCustomizeLabel, bContextMenuShowsToolbarsOnly);
        *(int*)((nint)frame + 788 + 24) = (int)uiViewToolbarsMenuEntryID;
        *(int*)((nint)frame + 788 + 56) = bViewMenuShowsToolbarsOnly;
    }
    /// <summary>
    /// Allocates 96 bytes and constructs a document in them, returning null if the allocation gave
    /// null. If the constructor throws, the finally block frees the raw memory through the unwind
    /// helper before the exception continues.
    /// </summary>
    internal static CObject* CreateBradetoDocument()
    {
        CBradetoDoc* memory;
        CBradetoDoc* document;
        bool constructed = false;
        memory = (CBradetoDoc*)@new(96u);
        try
        {
            if (memory != null)
            {
                document = ConstructBradetoDoc(memory);
            }
            else
            {
                document = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&FreeAllocation), (void*)memory);
            }
        }
        return (CObject*)document;
    }
    internal static CRuntimeClass* GetDocRuntimeClass()
    {
        return GetDocThisClass();
    }
    internal static AFX_MSGMAP* GetDocMessageMap(CBradetoDoc* document)
    {
        return GetDocThisMessageMap();
    }
    internal static void DestroyFontDialog(CFontDialog* dialog)
    {
        DestroyCommonDialog((CCommonDialog*)dialog);
    }
    /// <summary>
    /// Set-up for a new document. It creates the database and keeps it through the GCHandle slot at
    /// offset 84, and returns 0 if creation gave null.
    /// </summary>
    internal static int InitBradetoDocument(CBradetoDoc* document)
    {
        DocumentData* data;
        data = (DocumentData*)((nint)document + 84);
        SetHandleTarget(data, BradetoDbBase.CreateNew(NewDocumentType, true));
        if (GetHandleTarget(data) == null)
        {
            return 0;
        }
        // The undo manager is built on the database just stored, so it must come after the null
        // check. It is kept through the slot at offset 88.
        SetUndoTarget((UndoManagerSlot*)((nint)document + 88), new UndoManager(GetHandleTarget(data)));
        // Base OnNewDocument runs only after both managed objects exist. A failure there returns 0
        // and leaves new mode unset.
        if (OnNewDocumentBase((CDocument*)document) == 0)
        {
            return 0;
        }
        SetNewMode(document, true);
        return 1;
    }
    /// <summary>
    /// Records the mode in the byte at offset 92, makes the database editable when entering new
    /// mode, and notifies the main window.
    /// </summary>
    internal static void SetNewMode(CBradetoDoc* document, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bNewMode)
    {
        DocumentData* data;
        data = (DocumentData*)((nint)document + 84);
        // The flag is written only when the database supports constructor mode. Otherwise the byte
        // keeps its earlier value.
        if (GetHandleTarget(data).SupportConstructorMode())
        {
            *(bool*)((nint)document + 92) = bNewMode;
        }
        if (bNewMode)
        {
            if (!GetHandleTarget(data).bAllowEdit.op_Implicit())
            {
                GetHandleTarget(data).bAllowEdit.op_Assign(true);
            }
        }
        // The post depends on the stored byte, not on bNewMode. For example, with no
        // constructor-mode support and the byte already set, message 1064 is still posted.
        if (*(byte*)((nint)document + 92) != 0)
        {
            PostMessageW((HWND__*)(*(int*)((nint)AfxGetMainWnd() + 32)), 1064u, 0u, 0);
        }
    }
    /// <summary>
    /// Allocates a GCHandle with no target and stores it as an int in the slot. The slot is then
    /// ready for SetHandleTarget and GetHandleTarget.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static DocumentData* AllocHandle(DocumentData* slot)
    {
        System.IntPtr handle;
        handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)slot = (int)handle.ToPointer();
        return slot;
    }
    /// <summary>
    /// Frees the handle and zeroes the slot. The slot must then be allocated again before any
    /// further Set or Get.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void FreeHandle(DocumentData* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)slot);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)slot = 0;
    }
    /// <summary>
    /// Replaces the handle's target. The handle keeps the database reachable until the target is
    /// changed or the handle is freed.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static DocumentData* SetHandleTarget(DocumentData* slot, BradetoDbBase target)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)slot);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = target;
        return slot;
    }
    /// <summary>
    /// Casts the handle's target back to BradetoDbBase. It returns null when no target has been
    /// set.
    /// </summary>
    internal static BradetoDbBase GetHandleTarget(DocumentData* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)slot);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (BradetoDbBase)handle.Target;
    }
    /// <summary>
    /// These four methods repeat the slot pattern of the methods above, for the undo manager.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static UndoManagerSlot* AllocUndoHandle(UndoManagerSlot* slot)
    {
        System.IntPtr handle;
        handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)slot = (int)handle.ToPointer();
        return slot;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static void FreeUndoHandle(UndoManagerSlot* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)slot);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)slot = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static UndoManagerSlot* SetUndoTarget(UndoManagerSlot* slot, UndoManager target)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)slot);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = target;
        return slot;
    }
    internal static UndoManager GetUndoTarget(UndoManagerSlot* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)slot);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (UndoManager)handle.Target;
    }
    internal static void ClearTree(NativeStd.set* tree)
    {
        DestroyTree((NativeStd._Tree*)tree);
    }
    /// <summary>
    /// Returns the pointer held in the holder and zeroes the holder, so the holder no longer refers
    /// to it.
    /// </summary>
    internal static KmUnits.IKmAppUnits* DetachAppUnits(AppUnitsPtr* holder)
    {
        int units;
        units = *(int*)holder;
        *(int*)holder = 0;
        return (KmUnits.IKmAppUnits*)units;
    }
    /// <summary>
    /// The tree's head node is read from offset 24. An iterator on the head is the end position.
    /// </summary>
    internal static NativeStd._Tree.iterator* EndIterator(NativeStd._Tree* map, NativeStd._Tree.iterator* result)
    {
        InitConstIterator((NativeStd._Tree.const_iterator*)result, (NativeStd._Tree_nod._Node*)(*(int*)((nint)map + 24)), map);
        return result;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IterEquals(NativeStd._Tree.const_iterator* iterator, NativeStd._Tree.const_iterator* _Right)
    {
        uint container;
        // Two iterators compare equal only when both have the same nonzero container and point at
        // the same node. Otherwise ReportInvalidTreeIterator runs and the result is false.
        container = (uint)(*(int*)iterator);
        if (container != 0)
        {
            if ((int)container == *(int*)_Right)
            {
                return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
            }
        }
        ReportInvalidTreeIterator();
        return false;
    }
    /// <summary>
    /// Deletes the block whose pointer is the first int of the storage object.
    /// </summary>
    internal static void FreeMapStorage(NativeStd._Tree_ptr* map)
    {
        DeleteStorage((NativeStd._Tree_nod*)map);
    }
    internal static void DeleteStorage(NativeStd._Tree_nod* storage)
    {
        delete((void*)(*(int*)storage));
    }
    /// <summary>
    /// Node layout used by these accessors: left link at 0, parent at 4, right at 8, key string at
    /// 12, color byte at 16, and nil flag byte at 17.
    /// </summary>
    internal static sbyte* GetNodeIsNil(NativeStd._Tree_nod._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 17);
    }
    internal static NativeStd._Tree_nod._Node** GetNodeLeft(NativeStd._Tree_nod._Node* _Pnode)
    {
        return (NativeStd._Tree_nod._Node**)_Pnode;
    }
    internal static NativeStd._Tree_nod._Node** GetNodeRight(NativeStd._Tree_nod._Node* _Pnode)
    {
        return (NativeStd._Tree_nod._Node**)((nint)_Pnode + 8);
    }
    /// <summary>
    /// Wraps the node returned by LowerBoundNode for the key in an iterator for map.
    /// </summary>
    internal static NativeStd._Tree.iterator* FindIterator(NativeStd._Tree* map, NativeStd._Tree.iterator* result, ATL.CStringT* _Keyval)
    {
        NativeStd._Tree_nod._Node* node;
        node = LowerBoundNode(map, _Keyval);
        InitConstIterator((NativeStd._Tree.const_iterator*)result, node, map);
        return result;
    }
    /// <summary>
    /// Returns the address of the head node's parent link, at head + 4.
    /// </summary>
    internal static NativeStd._Tree_nod._Node** GetHeadLink(NativeStd._Tree* map)
    {
        return (NativeStd._Tree_nod._Node**)(*(int*)((nint)map + 24) + 4);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsKeyLess(NativeStd.less* comparer, ATL.CStringT* _Left, ATL.CStringT* _Right)
    {
        return IsStringLess(_Left, _Right);
    }
    internal static NativeStd._Tree.iterator* MakeIterator(NativeStd._Tree.iterator* iterator, NativeStd._Tree_nod._Node* _Pnode, NativeStd._Tree* _Plist)
    {
        InitConstIterator((NativeStd._Tree.const_iterator*)iterator, _Pnode, _Plist);
        return iterator;
    }
    /// <summary>
    /// True when CompareStringT orders str1 before str2.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsStringLess(ATL.CStringT* str1, ATL.CStringT* str2)
    {
        return CompareStringT(str1, GetSimpleString((ATL.CSimpleStringT*)str2)) < 0;
    }
    internal static sbyte* GetNodeColor(NativeStd._Tree_nod._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 16);
    }
    internal static NativeStd._Tree_nod._Node** GetNodeParent(NativeStd._Tree_nod._Node* _Pnode)
    {
        return (NativeStd._Tree_nod._Node**)((nint)_Pnode + 4);
    }
    internal static void FreeNodeBuffer(NativeStd.TreeNodeAllocator* allocator, NativeStd._Tree_nod._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Writes the node, then copies the first int of _Plist into the iterator as its container. A
    /// null _Plist is reported first.
    /// </summary>
    internal static NativeStd._Tree.const_iterator* InitConstIterator(NativeStd._Tree.const_iterator* iterator, NativeStd._Tree_nod._Node* _Pnode, NativeStd._Tree* _Plist)
    {
        *(int*)iterator = 0;
        *(int*)((nint)iterator + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            ReportInvalidTreeIterator();
        }
        *(int*)iterator = *(int*)_Plist;
        return iterator;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IterNotEquals(NativeStd._Tree.const_iterator* iterator, NativeStd._Tree.const_iterator* _Right)
    {
        return !IterEquals(iterator, _Right);
    }
    /// <summary>
    /// Frees a subtree. It recurses into the right child and loops down the left links, releasing
    /// each node's key string before deleting the node. Recursion depth follows right links only.
    /// </summary>
    internal static void ClearSubtree(NativeStd._Tree* tree, NativeStd._Tree_nod._Node* _Rootnode)
    {
        NativeStd._Tree_nod._Node* current;
        current = _Rootnode;
        // A nil node ends the walk, so the shared nil node is never freed.
        if (*(sbyte*)((nint)_Rootnode + 17) == 0)
        {
            do
            {
                ClearSubtree(tree, (NativeStd._Tree_nod._Node*)(*(int*)((nint)current + 8)));
                current = (NativeStd._Tree_nod._Node*)(*(int*)current);
                ReleaseKeyString(_Rootnode);
                delete((void*)_Rootnode);
                _Rootnode = current;
            } while (*(sbyte*)((nint)current + 17) == 0);
        }
    }
    /// <summary>
    /// Releases only the key string, not the node memory. FreeNodeBuffer frees that memory.
    /// </summary>
    internal static void FreeNode(NativeStd.TreeNodeAllocator* allocator, NativeStd._Tree_nod._Node* _Ptr)
    {
        ReleaseKeyString(_Ptr);
    }
    /// <summary>
    /// Allocates an auxiliary object, writes a back-pointer to container into it, and then stores
    /// the object in the container's first int. If the allocation throws, the finally block frees
    /// the memory.
    /// </summary>
    internal static NativeStd._Container_base_aux_alloc_real* InitAuxContainer(NativeStd._Container_base_aux_alloc_real* container, NativeStd.NativeValue* _Al)
    {
        void* memory;
        NativeStd._Aux_cont* auxiliary;
        NativeStd._Aux_cont* pending;
        bool constructed = false;
        memory = (void*)AllocateAuxCont(1u, 0);
        pending = (NativeStd._Aux_cont*)memory;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxiliary = (NativeStd._Aux_cont*)memory;
            }
            else
            {
                auxiliary = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)pending, memory);
            }
        }
        *(int*)container = (int)auxiliary;
        return container;
    }
    /// <summary>
    /// The key string is at offset 12 of the node.
    /// </summary>
    internal static void ReleaseKeyString(NativeStd._Tree_nod._Node* node)
    {
        DestroyStringT((ATL.CStringT*)((nint)node + 12));
    }
    /// <summary>
    /// Equal only when VarBstrCmp returns 1. The call uses locale 1024 and flags 0, and
    /// BstrNotEquals is its negation.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool BstrEquals(ATL.CComBSTR* bstr, ATL.CComBSTR* bstrSrc)
    {
        return VarBstrCmp((char*)(*(int*)bstr), (char*)(*(int*)bstrSrc), 1024u, 0u) == 1;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool BstrNotEquals(ATL.CComBSTR* bstr, ATL.CComBSTR* bstrSrc)
    {
        return !BstrEquals(bstr, bstrSrc);
    }
    /// <summary>
    /// Detects overflow by wrap-around: a sum below uAddend means it overflowed. For example,
    /// 4294967295 + 1 wraps to 0, returns -1 and leaves *puResult unchanged.
    /// </summary>
    internal static int CheckedAddU32(uint uAugend, uint uAddend, uint* puResult)
    {
        int result;
        uint sum;
        sum = uAddend + uAugend;
        if (sum < uAddend)
        {
            result = -1;
        }
        else
        {
            *(int*)puResult = unchecked((int)sum);
            result = 0;
        }
        return result;
    }
    internal static int CheckedMulU32(uint uMultiplicand, uint uMultiplier, uint* puResult)
    {
        int result;
        ulong product;

        // The 64-bit product cannot overflow. For example, 65536 * 65536 = 4294967296 exceeds
        // uint.MaxValue and returns -1.
        product = (ulong)uMultiplicand * (ulong)uMultiplier;
        if (product <= uint.MaxValue)
        {
            *(int*)puResult = unchecked((int)product);
            result = 0;
        }
        else
        {
            result = -1;
        }
        return result;
    }
    /// <summary>
    /// Builds new data from target and s, then releases target's old data and points target at the
    /// new data.
    /// </summary>
    internal static _bstr_t* AssignBstr(_bstr_t* target, _bstr_t* s)
    {
        _bstr_t.Data_t* data;
        _bstr_t.Data_t* memory;
        bool constructed = false;
        // _com_issue_error runs before target is changed, so a failed allocation leaves target as
        // it was. The new data is built before ReleaseBstr runs on target.
        memory = (_bstr_t.Data_t*)@new(12u);
        try
        {
            if (memory != null)
            {
                data = InitDataBstrConcat(memory, target, s);
            }
            else
            {
                data = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory);
            }
        }
        if (data == null)
        {
            _com_issue_error(-2147024882);
        }
        ReleaseBstr(target);
        *(int*)target = (int)data;
        return target;
    }
    /// <summary>
    /// Converts the wide string to ANSI on first use and caches the result at offset 4. Later calls
    /// return the same pointer.
    /// </summary>
    internal static sbyte* GetBstrAnsi(_bstr_t.Data_t* data)
    {
        if (*(int*)((nint)data + 4) == 0)
        {
            *(int*)((nint)data + 4) = (int)ConvertBSTRToString((char*)(*(int*)data));
        }
        return (sbyte*)(*(int*)((nint)data + 4));
    }
    /// <summary>
    /// Clears the ANSI cache at offset 4, sets offset 8 to 1, and stores the converted string at
    /// offset 0.
    /// </summary>
    internal static _bstr_t.Data_t* InitDataBstr(_bstr_t.Data_t* data, sbyte* s)
    {
        *(int*)((nint)data + 4) = 0;
        *(int*)((nint)data + 8) = 1;
        *(int*)data = (int)ConvertStringToBSTR(s);
        return data;
    }
    /// <summary>
    /// Unlike AssignBstr, this stores the new data pointer in target before the null check. After a
    /// failed allocation target holds null when the error is raised.
    /// </summary>
    internal static _bstr_t* AssignDataBstr(_bstr_t* target, sbyte* s)
    {
        _bstr_t.Data_t* data;
        _bstr_t.Data_t* memory;
        bool constructed = false;
        memory = (_bstr_t.Data_t*)@new(12u);
        try
        {
            if (memory != null)
            {
                data = InitDataBstr(memory, s);
            }
            else
            {
                data = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory);
            }
        }
        *(int*)target = (int)data;
        if (data == null)
        {
            _com_issue_error(-2147024882);
        }
        return target;
    }
    /// <summary>
    /// Same creation pattern as CreateBradetoDocument, for a view of 184 bytes.
    /// </summary>
    internal static CObject* CreateBradetoView()
    {
        CBradetoView* memory;
        CBradetoView* view;
        bool constructed = false;
        memory = (CBradetoView*)@new(184u);
        try
        {
            if (memory != null)
            {
                view = ConstructBradetoView(memory);
            }
            else
            {
                view = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&FreeAllocation), (void*)memory);
            }
        }
        return (CObject*)view;
    }
    internal static CRuntimeClass* GetViewRuntimeClass()
    {
        return GetViewThisClass();
    }
    internal static AFX_MSGMAP* GetViewMessageMap(CBradetoView* view)
    {
        return GetViewThisMessageMap();
    }
    internal static void DoViewDataExchange(CBradetoView* view, CDataExchange* pDX)
    {
    }
    /// <summary>
    /// Leaves window creation settings to the WinForms view base.
    /// </summary>
    internal static int PreCreateView(CBradetoView* view, tagCREATESTRUCTW* cs)
    {
        return PreCreateWindowBase((Microsoft.VisualC.MFC.CWinFormsView*)view, cs);
    }
    /// <summary>
    /// Routes an update hint to the grid handler kept through the slot at offset 180. Hints other
    /// than 1, 3, 4, 5, 6, 7 and 8 do nothing.
    /// </summary>
    internal static void OnViewUpdate(CBradetoView* view, CView* sender, int hint, CObject* hintObject)
    {
        GridHandlerSlot* slot;
        TableEnum mode;
        // Reapplying the current mode makes the handler rebuild the grid for that mode.
        if (hint == 7)
        {
            slot = (GridHandlerSlot*)((nint)view + 180);
            mode = GetHandleGridCtlHandler(slot).eMode;
            GetHandleGridCtlHandler(slot).SetMode(mode);
        }
        else if (hint == 1)
        {
            slot = (GridHandlerSlot*)((nint)view + 180);
            GetHandleGridCtlHandler(slot).UpdateHeaderFont();
            mode = GetHandleGridCtlHandler(slot).eMode;
            GetHandleGridCtlHandler(slot).SetMode(mode);
        }
        else if (hint == 3)
        {
            slot = (GridHandlerSlot*)((nint)view + 180);
            GetHandleGridCtlHandler(slot).UpdateFont();
        }
        else if (hint == 4)
        {
            // Hint 4 calls dki on the view with 0 and 0 and does not touch the grid handler.
            dki(view, 0u, 0);
        }
        else if (hint == 5)
        {
            GetHandleGridCtlHandler((GridHandlerSlot*)((nint)view + 180)).OnEditModeChanged();
        }
        else if (hint == 6)
        {
            // Hint 6 reapplies the mode for kMats, refreshes for kCombs, and ignores every other
            // mode.
            slot = (GridHandlerSlot*)((nint)view + 180);
            if (GetHandleGridCtlHandler(slot).eMode == TableEnum.kMats)
            {
                GetHandleGridCtlHandler(slot).SetMode(GetHandleGridCtlHandler(slot).eMode);
            }
            else if (GetHandleGridCtlHandler(slot).eMode == TableEnum.kCombs)
            {
                GetHandleGridCtlHandler(slot).Refresh();
            }
        }
        else if (hint == 8)
        {
            slot = (GridHandlerSlot*)((nint)view + 180);
            GetHandleGridCtlHandler(slot).UpdateHeaderFont();
            // hintObject carries a mode number, not an object. The mode is reapplied only when
            // that number equals the current mode; for example, hintObject 2 matches only when
            // eMode is 2.
            if ((nint)hintObject == (nint)(nuint)(uint)(int)GetHandleGridCtlHandler(slot).eMode)
            {
                mode = GetHandleGridCtlHandler(slot).eMode;
                GetHandleGridCtlHandler(slot).SetMode(mode);
            }
        }
    }
    /// <summary>
    /// Returns the grid handler's EndEdit result.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EndViewEdit(CBradetoView* view)
    {
        return GetHandleGridCtlHandler((GridHandlerSlot*)((nint)view + 180)).EndEdit();
    }
    /// <summary>
    /// These four methods repeat the GCHandle slot pattern for the grid handler.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static GridHandlerSlot* AllocGridHandle(GridHandlerSlot* slot)
    {
        System.IntPtr handle;
        handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)slot = (int)handle.ToPointer();
        return slot;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static void FreeGridHandle(GridHandlerSlot* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)slot);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)slot = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static GridHandlerSlot* SetGridHandler(GridHandlerSlot* slot, GridCtlHandler target)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)slot);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = target;
        return slot;
    }
    internal static GridCtlHandler GetGridHandler(GridHandlerSlot* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)slot);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (GridCtlHandler)handle.Target;
    }
    /// <summary>
    /// Reads the target of the handle in the slot as the WinForms events helper.
    /// </summary>
    internal static Microsoft.VisualC.MFC.CWinFormsEventsHelper GetEventsHelper(EventsHelperSlot* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)slot);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Microsoft.VisualC.MFC.CWinFormsEventsHelper)handle.Target;
    }
}
