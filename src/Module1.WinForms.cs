/*
 * Native interop helpers that find the managed Control behind a native Windows Forms host, and
 * keep GCHandles in four-byte native slots. Each allocate routine writes a handle value into its
 * slot, and the matching free routine reads that value back, frees the handle, and zeroes the
 * slot.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;

internal unsafe partial class Module1
{
    [SuppressUnmanagedCodeSecurity]
    [DllImport("mfc90u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void DestroyCWnd(CWnd* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("mfc90u.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AfxThrowInvalidArgException();

    internal unsafe static Control GetControlFromSite(CWinFormsControlSite* a)
    {
        Control result = default(Control);
        // The events helper slot sits at a fixed offset of 240 bytes into the native site object.
        CWinFormsControlSite* ptr = (CWinFormsControlSite*)((byte*)a + 240);
        result = GetEventsHelper((EventsHelperSlot*)ptr)?.m_pControl;
        // Throws through MFC when either the helper or its control is missing, so callers never
        // receive a null Control from here.
        if (GetEventsHelper((EventsHelperSlot*)ptr) == null || result == null)
        {
            AfxThrowInvalidArgException();
        }
        return result;
    }

    internal unsafe static Control GetSiteControl(CWinFormsControl* a)
    {
        // Reads the site pointer stored at byte offset 80. A null pointer gives null here, whereas
        // a missing helper in GetControlFromSite throws.
        CWinFormsControlSite* ptr = (CWinFormsControlSite*)*(int*)((byte*)a + 80);
        Control result = null;
        if (ptr != null)
        {
            result = GetControlFromSite(ptr);
        }
        return result;
    }

    internal unsafe static void OnDrawView(CWinFormsView* a, CDC* b)
    {
    }

    internal unsafe static TypeHandleSlot* StoreTypeHandle(TypeHandleSlot* a, Type t)
    {
        // The allocated handle keeps the Type reachable until FreeTypeHandle is called, and its
        // value is written into the slot's first four bytes.
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(int*)a = (int)handle.ToPointer();
        return a;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeTypeHandle(TypeHandleSlot* a)
    {
        IntPtr intPtr = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)intPtr;
        // Zeroing the slot afterwards marks it empty. A second free on that slot would then
        // convert a zero value to a GCHandle, which throws.
        gCHandle.Free();
        *(int*)a = 0;
    }

    internal unsafe static void ReleaseCWndSite(CWinFormsControl* a)
    {
        DestroyCWnd((CWnd*)a);
    }

    [DebuggerStepThrough]
    internal unsafe static EmptyHandleSlot* AllocEmptyHandle(EmptyHandleSlot* a)
    {
        // Allocates a handle with no target, which occupies the slot until FreeEmptyHandle
        // releases it.
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)a = (int)handle.ToPointer();
        return a;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeEmptyHandle(EmptyHandleSlot* a)
    {
        IntPtr intPtr = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)a = 0;
    }
}
