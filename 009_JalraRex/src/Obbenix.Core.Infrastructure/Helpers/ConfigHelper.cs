using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;

namespace Obbenix.Core.Infrastructure.Helpers
{
    public static class ConfigHelper
    {
        private const string ENTRY_NAME = "DATA";

        // Mandanten-Konfiguration (IsDefault.ClientConfig): Zip mit dem XML im Eintrag "DATA"; null, wenn leer
        public static XmlDocument ExtractXml(byte[] zippedContent)
        {
            if (zippedContent == null || zippedContent.Length == 0)
                return null;

            using (var memory = new MemoryStream(zippedContent))
            using (var archive = new ZipArchive(memory, ZipArchiveMode.Read))
            {
                var entry = archive.Entries.SingleOrDefault(e => e.Name == ENTRY_NAME) ?? archive.Entries.FirstOrDefault();
                if (entry == null)
                    return null;

                using (var file = entry.Open())
                using (var reader = new StreamReader(file, Encoding.UTF8))
                {
                    var xmldoc = new XmlDocument { XmlResolver = null };
                    xmldoc.LoadXml(reader.ReadToEnd());
                    return xmldoc;
                }
            }
        }
    }
}
