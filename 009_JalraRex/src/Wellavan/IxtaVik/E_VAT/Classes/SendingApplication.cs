/*
 * Describes the sending application in the eCH-0058 namespace. The constructor fixes the
 * manufacturer and product. ProductVersion defaults to the executing assembly's file version,
 * which the static constructor reads once before any instance is built.
 */
using System.Diagnostics;
using System.Reflection;
using IxtaVik.E_VAT.XML;

namespace IxtaVik.E_VAT.Classes
{
    [VatXml(Namespace = "http://www.ech.ch/xmlns/eCH-0058/5", Prefix = "eCH-0058")]
    public class SendingApplication
    {
        static SendingApplication()
        {
            Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            if (Version.Length > 10)
            {
                Version = Version.Substring(0, 10);
            }
        }

        public SendingApplication()
        {
            Manufacturer = "Obbenix Solutions AG";
            Product = "Obbenix Financial Accounting";
        }

        public string Manufacturer { get; set; }

        public string Product { get; set; }
        public string ProductVersion { get; set; } = Version;

        private static string Version;
    }
}
