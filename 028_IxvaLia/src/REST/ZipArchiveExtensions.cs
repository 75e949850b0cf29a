using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;

namespace IxvaLia
{
    /// <summary>
    /// The ZipFileExtensions type extends ZipFile to use the enhanced abilities of ZipArchive.
    /// </summary>
    /// <seealso href="http://stackoverflow.com/a/23657002/1268570"/>
    internal static class ZipArchiveExtensions
    {
        /// <summary>
        /// Extracts all of the files in the specified archive to a directory on the file system.
        /// </summary>
        /// <param name="archive">The already opened zip archive.</param>
        /// <param name="destinationDirectoryName">The path to the directory on the file system to extract the files to.</param>
        /// <param name="overwrite">true to overwrite files; otherwise false.</param>
        /// <exception cref="IOException">An extracted file has the same path as an existing directory. Or, overwrite is false and an extracted file has the same path as an existing file.</exception>
        /// <exception cref="NotSupportedException">This archive does not support extraction; perhaps it has not finished being written to.</exception>
        /// <remarks>If an extracted file has the same path as an existing empty directory, the extracted file is saved in that directory without error.</remarks>
        public static void ExtractToDirectory(this ZipArchive archive, string destinationDirectoryName, bool overwrite)
        {
            if (!overwrite)
            {
                archive.ExtractToDirectory(destinationDirectoryName);
                return;
            }

            var destinationRoot = Path.GetFullPath(string.IsNullOrEmpty(destinationDirectoryName) ? "." : destinationDirectoryName);
            if (!destinationRoot.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) &&
                !destinationRoot.EndsWith(Path.AltDirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                destinationRoot += Path.DirectorySeparatorChar;

            var directories = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var file in archive.Entries)
            {
                var completeFileName = Path.GetFullPath(Path.Combine(destinationRoot, file.FullName));
                if (!completeFileName.StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase))
                    throw new IOException("Extracting Zip entry would have resulted in a file outside the specified destination directory: " + file.FullName);

                var directory = Path.GetDirectoryName(completeFileName);

                if (!directories.Contains(directory))
                {
                    if (!Directory.Exists(directory))
                        Directory.CreateDirectory(directory);
                    directories.Add(directory);
                }

                //Don't "overwrite" the actual directory entry.
                if (file.Name != "")
                    file.ExtractToFile(completeFileName, true);
            }
        }
    }
}
