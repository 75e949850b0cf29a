/*
 * Win32 window-placement constants: special insert-after handles for z-order placement and SWP
 * flag bits that are combined with bitwise OR for window-positioning calls such as SetWindowPos.
 */
using System;

namespace IxtaVik
{
    public static class HWND
    {
        /// <summary>
        /// The values -2 and -1 are sentinel markers for the not-topmost and topmost bands, not
        /// real window handles.
        /// </summary>
        public static IntPtr NoTopMost = new IntPtr(-2);
        public static IntPtr TopMost = new IntPtr(-1);
        public static IntPtr Top = new IntPtr(0);
        public static IntPtr Bottom = new IntPtr(1);

    }

    public static class SWP
    {
        public static readonly int NOSIZE = 0x0001;
        public static readonly int NOMOVE = 0x0002;
        public static readonly int NOZORDER = 0x0004;
        public static readonly int NOREDRAW = 0x0008;
        public static readonly int NOACTIVATE = 0x0010;
        public static readonly int DRAWFRAME = 0x0020;
        /// <summary>
        /// FRAMECHANGED shares 0x0020 with DRAWFRAME, and NOREPOSITION shares 0x0200 with
        /// NOOWNERZORDER, so either name sets the same bit.
        /// </summary>
        public static readonly int FRAMECHANGED = 0x0020;
        public static readonly int SHOWWINDOW = 0x0040;
        public static readonly int HIDEWINDOW = 0x0080;
        public static readonly int NOCOPYBITS = 0x0100;
        public static readonly int NOOWNERZORDER = 0x0200;
        public static readonly int NOREPOSITION = 0x0200;
        public static readonly int NOSENDCHANGING = 0x0400;
        public static readonly int DEFERERASE = 0x2000;
        public static readonly int ASYNCWINDOWPOS = 0x4000;

    }
    
}
