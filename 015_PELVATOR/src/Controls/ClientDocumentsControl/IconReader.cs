using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace PelvaTor.Controls.ClientDocumentsControl
{
    /// <summary>Größe des Datei-Symbols.</summary>
    public enum IconSize
    {
        Large = 0,
        Small = 1
    }

    /// <summary>
    /// Symbol einer Dateiart, wie es die Windows-Shell zeigt (SHGetFileInfo über die Endung, die Datei muss nicht
    /// existieren). Ohne Windows-Shell (shell32) gibt es kein Symbol: null.
    /// </summary>
    public static class IconReader
    {
        #region Shell32

        private const uint SHGFI_ICON = 0x000000100;
        private const uint SHGFI_LARGEICON = 0x000000000;
        private const uint SHGFI_SMALLICON = 0x000000001;
        private const uint SHGFI_LINKOVERLAY = 0x000008000;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        #endregion

        /// <summary>
        /// Symbol der Dateiart von name (Dateiname oder Endung wie ".pdf"); linkOverlay: mit dem Verknüpfungspfeil.
        /// </summary>
        public static Bitmap GetFileIcon(string name, IconSize size, bool linkOverlay)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            // nur die Endung zählt: SHGFI_USEFILEATTRIBUTES braucht keine vorhandene Datei
            string fileName = name.StartsWith(".") ? "file" + name : "file" + Path.GetExtension(name);

            uint flags = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (size == IconSize.Small ? SHGFI_SMALLICON : SHGFI_LARGEICON);
            if (linkOverlay)
                flags |= SHGFI_LINKOVERLAY;

            SHFILEINFO info = new SHFILEINFO();
            try
            {
                if (SHGetFileInfo(fileName, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), flags) == IntPtr.Zero
                    || info.hIcon == IntPtr.Zero)
                    return null;
            }
            catch (DllNotFoundException)
            {
                return null;
            }
            catch (EntryPointNotFoundException)
            {
                return null;
            }

            try
            {
                using (Icon icon = Icon.FromHandle(info.hIcon))
                    return icon.ToBitmap();
            }
            finally
            {
                DestroyIcon(info.hIcon);
            }
        }
    }
}
