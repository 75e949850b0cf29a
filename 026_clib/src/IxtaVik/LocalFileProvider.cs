/*
 * Exposes a local directory through IFileProvider by listing the names of its direct subfolders,
 * copying files and combining paths with System.IO. FileSize holds the byte length of the last
 * source file CopyFile found, and CombinePath resets it to 0, so it should be read after CopyFile
 * and before the next CombinePath. Connect always succeeds with "OK", and Cancel and Disconnect do
 * nothing.
 */
using System.IO;
using System.IO.Compression;

namespace IxtaVik
{
    /// <summary>
    /// Gives access to local files.
    /// </summary>
    public class LocalFileProvider : IFileProvider
    {
        /// <summary>
        /// Root directory whose subfolders GetFolders lists; it is set only by the constructor.
        /// </summary>
        private string path;

        /// <summary>
        /// Gets the file size of the latest copied file.
        /// </summary>
        public int FileSize { get; private set; }

        /// <summary>
        /// The copy status.
        /// </summary>
        public int CopyStatus { get; private set; }

        /// <inheritdoc />
        public LocalFileProvider(string path)
        {
            this.path = path;
        }

        /// <inheritdoc />
        public string[] GetFolders()
        {
            var folders = new System.Collections.Generic.List<string>();
            foreach (var folder in System.IO.Directory.GetDirectories(path))
            {
                // DirectoryInfo.Name keeps only the last path segment, so a full path ending in
                // "\Archive" adds just "Archive".
                folders.Add(new DirectoryInfo(folder).Name);
            }

            return folders.ToArray();
        }

        /// <inheritdoc />
        public void CopyFile(string pathFrom, string pathTo)
        {
            if (System.IO.File.Exists(pathFrom))
            {
                FileSize = (int)new System.IO.FileInfo(pathFrom).Length;
            }
            
            // File.Copy with two arguments does not overwrite, so an existing target throws
            // IOException; a missing source throws after FileSize has kept its earlier value.
            System.IO.File.Copy(pathFrom, pathTo);
        }

        /// <inheritdoc />
        public string CombinePath(string path1, string path2)
        {
            FileSize = 0;
            return System.IO.Path.Combine(path1, path2);
        }

        /// <inheritdoc />
        public bool Connect(out string message)
        {
            message = "OK";
            return true;
        }

        /// <inheritdoc />
        public void Cancel()
        {
        }

        /// <inheritdoc />
        public void Disconnect()
        {
        }
    }
}
