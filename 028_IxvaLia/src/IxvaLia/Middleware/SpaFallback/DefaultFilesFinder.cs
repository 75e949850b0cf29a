/*
 * Searches a root folder and all its subfolders for files named index.html, in any letter case.
 * Each match becomes a FallbackFile that holds a RequestPath and the file's full text. The
 * RequestPath is built from the file path with the root prefix removed without regard to case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IxvaLia.Middleware.SpaFallback {
    public class DefaultFilesFinder : IDefaultFilesFinder {
        private static readonly HashSet<string> _defaultFileNames = new HashSet<string> (StringComparer.OrdinalIgnoreCase) { "index.html" };

        public FallbackFile[] GetDefaultFiles (string rootFolder) {
            var defaultFiles = Directory.EnumerateFiles (rootFolder, "*.*", SearchOption.AllDirectories);
            return defaultFiles.Where (f => _defaultFileNames.Contains (Path.GetFileName (f))).Select (f => CreateFallbackFile (rootFolder, f)).ToArray ();
        }

        private FallbackFile CreateFallbackFile (string rootFolder, string path) {
            var requestPath = new RequestPath (TrimStart (path, rootFolder));
            var content = File.ReadAllText (path);
            return new FallbackFile (requestPath, content);
        }

        private string TrimStart (string target, string trimString) {
            if (string.IsNullOrEmpty (trimString)) {
                return target;
            }

            string result = target;
            // The loop runs while the prefix still matches, so with root "a", the path "aab.html"
            // becomes "b.html".
            while (result.StartsWith (trimString, StringComparison.OrdinalIgnoreCase)) {
                result = result.Substring (trimString.Length);
            }

            return result;
        }
    }
}
