/*
 * Opens a file read-only as a stream; the single-element Path.Combine returns the path unchanged.
 */
using System.IO;

namespace IxvaLia
{
    public static class FileManager
    {
        public static Stream GetFileStream(string filePath)
        {
            return File.OpenRead(Path.Combine(new[] { filePath }));
        }
    }
}
