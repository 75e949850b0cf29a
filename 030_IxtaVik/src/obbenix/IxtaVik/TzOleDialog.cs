/*
 * Draws a document file through a native drawing DLL onto a GDI device context, either into a new
 * bitmap or onto a caller's Graphics. The static constructor loads a library from a path
 * configured for the process bitness and keeps the handle in ptrObbenixOle. drawFromFileOnHandle
 * then binds the x64 or x86 import on every call. Both public drawing methods check first that the
 * file exists, which can throw, and show any later drawing exception in a message box instead of
 * rethrowing it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IxtaVik
{
    public static class TzOleDialog
    {
        #region DLL Import OleDialog

        internal static class ObbenixOleDLL_x64
        {
            /// <summary>
            /// The file path is marshalled as a COM BSTR. The int result is passed back by the
            /// wrapper, but both drawing methods ignore it.
            /// </summary>
            [DllImport("ObbenixOleDlg_x64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall,
                ExactSpelling = true, SetLastError = true)]
            internal static extern int drawFromFileOnHandle(IntPtr hwnd, int x, int y, int width, int height,
                int sizeMode, [MarshalAs(UnmanagedType.BStr)] string filePath);
        }

        internal static class ObbenixOleDLL_x86
        {
            [DllImport("ObbenixOleDlg_x86.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall,
                ExactSpelling = true, SetLastError = true)]
            internal static extern int drawFromFileOnHandle(IntPtr hwnd, int x, int y, int width, int height,
                int sizeMode, [MarshalAs(UnmanagedType.BStr)] string filePath);
        }

        /// <summary>
        /// Passed to the native call as an int; both drawing methods here use smScale.
        /// </summary>
        public enum TzOLESizeMode
        {
            smClip = 0,
            smCenter = 1,
            smScale = 2,
            smStretch = 3,
            smAutoSize = 4
        }

        public static int drawFromFileOnHandle(IntPtr hwnd, int x, int y, int width, int height,
                int sizeMode, string filePath)
        {
            // Environment.Is64BitProcess selects the import on each call, so a 32-bit process only
            // calls the x86 library and a 64-bit one only the x64 library.
            return Environment.Is64BitProcess ? ObbenixOleDLL_x64.drawFromFileOnHandle(hwnd, x, y, width, height, sizeMode, filePath) :
                ObbenixOleDLL_x86.drawFromFileOnHandle(hwnd, x, y, width, height, sizeMode, filePath);
        }

        #endregion

        static IntPtr ptrObbenixOle = IntPtr.Zero;

        static TzOleDialog()
        {
            if (Environment.Is64BitProcess)
            {
                ptrObbenixOle = TzUtils.LoadLibrary(TzTypesSettings.ObbenixOleDllx64Path);
            }
            else
            {
                ptrObbenixOle = TzUtils.LoadLibrary(TzTypesSettings.ObbenixOleDllx86Path);
            }
        }

        #region Public Interface

        // --------------------------------------------------------------------
        public static Bitmap GetOleBitmapFromFile(int width, int height, string filePath)
        {
            // Runs outside the try block, so a missing file reaches the caller as
            // FileNotFoundException rather than as a message box.
            TzOleDialog.CheckFile(filePath);
            Bitmap graphicsBitmap = null;
            try
            {
                graphicsBitmap = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(graphicsBitmap))
                {
                    // GetHdc locks the Graphics until ReleaseHdc, so nothing else may draw on g in
                    // between.
                    IntPtr hwnd = g.GetHdc();
                    TzOleDialog.drawFromFileOnHandle(
                        hwnd,
                        0, 0, width, height, (int)TzOLESizeMode.smScale, filePath);
                    g.ReleaseHdc(hwnd);
                }             
            }
            catch (Exception ex)
            { 
                MessageBox.Show(ex.Message);
            }
            // The caller owns this bitmap and must dispose it. It is null only if creating the
            // bitmap itself failed; after a later failure, the bitmap is still returned.
            return graphicsBitmap;
        }

        public static void DrawOleObgectFromFile(Graphics g, int x, int y, int width, int height, string filePath)
        {
            TzOleDialog.CheckFile(filePath);
            try
            {
                // The caller's Graphics is locked by GetHdc until ReleaseHdc, so the caller must
                // not draw on it concurrently.
                IntPtr hwnd = g.GetHdc();
                TzOleDialog.drawFromFileOnHandle(
                    hwnd,
                    x, y, width, height, (int)TzOLESizeMode.smScale, filePath);
                g.ReleaseHdc(hwnd);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public static void CheckFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                // The message is localized by text id, with the English text as fallback; the path
                // goes into the exception's FileName.
                throw new FileNotFoundException(TzLocalization.CreateText(91014, "Document file not found."), filePath);
            }
        }
        #endregion
    }

}
