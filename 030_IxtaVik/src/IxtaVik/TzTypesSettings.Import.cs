using System.IO;

namespace IxtaVik
{
    public static partial class TzTypesSettings
    {
        /// <summary>
        /// Unterordner subDir des Temp-Ordners (z.B. zum Entpacken einer ZIP-Sicherung); mit create wird er angelegt.
        /// </summary>
        public static string GetTempDirectory(bool create, string subDir = null)
        {
            string dir = Path.Combine(GetTempRoot(create), subDir ?? string.Empty);
            if (create)
                Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
