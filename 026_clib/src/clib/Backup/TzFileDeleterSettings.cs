using System;
using IxtaVik;

namespace TelbeNix
{
    /// <summary>
    /// TzFileDeleterSettings
    /// </summary>
    [TzConfigClass]
    public class TzFileDeleterSettings : ICloneable
    {
        /// <summary>
        /// Set to true to delete all folders that become empty after deleting files.
        /// </summary>
        public bool DeleteEmptyFolders = true;

        /// <summary>
        /// Set to true so that deleter works with subfolders.
        /// </summary>
        public bool DeleteRecursively = true;

        /// <summary>
        /// Set to true for delete files with "Read-only attribute" option.
        /// </summary>
        public bool DeleteReadOnly = true;

        /// <summary>
        /// Files older this (in days) number will be deleted.
        /// </summary>
        public int DeleteFileAge = 360;

        /// <summary>
        /// Mask files for delete.See here - http://msdn.microsoft.com/en-us/library/8h3sd7c2.aspx
        /// </summary>
        public string FileMask = "*.xml;*.zip";

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>Object</returns>
        public object Clone()
        {
            return new TzFileDeleterSettings()
            {
                DeleteEmptyFolders = DeleteEmptyFolders,
                DeleteRecursively = DeleteRecursively,
                DeleteFileAge = DeleteFileAge,
                FileMask = FileMask,
                DeleteReadOnly = DeleteReadOnly
            };
        }
    }
}
