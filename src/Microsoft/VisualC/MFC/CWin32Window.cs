/*
 * Wraps a native window handle as an IWin32Window, so Windows Forms can use a native window as an
 * owner.
 */
using System;
using System.Windows.Forms;

namespace Microsoft.VisualC.MFC
{
    public class CWin32Window : IWin32Window
    {
        private unsafe HWND__* m_hWnd;

        public virtual unsafe IntPtr Handle => (IntPtr)m_hWnd;

        public unsafe CWin32Window(HWND__* hWnd)
        {
            m_hWnd = hWnd;
        }
    }
}
