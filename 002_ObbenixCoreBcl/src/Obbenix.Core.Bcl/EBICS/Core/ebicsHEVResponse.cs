using System.Xml.Serialization;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Antwort auf HEV (H000): die EBICS-Versionen, die die Bank unterstützt
    /// </summary>
    [XmlRoot("ebicsHEVResponse", Namespace = EbicsHEVNamespace)]
    public class ebicsHEVResponse
    {
        public const string EbicsHEVNamespace = "http://www.ebics.org/H000";

        [XmlElement("SystemReturnCode")]
        public HEVReturnCode SystemReturnCode { get; set; }

        [XmlElement("VersionNumber")]
        public HEVVersionNumber[] VersionNumber { get; set; }
    }

    public class HEVReturnCode
    {
        public string ReturnCode { get; set; }
        public string ReportText { get; set; }
    }

    public class HEVVersionNumber
    {
        /// <summary>
        /// Protokollversion (H004, H005)
        /// </summary>
        [XmlAttribute]
        public string ProtocolVersion { get; set; }

        /// <summary>
        /// Versionsnummer der Spezifikation (02.50, 03.00)
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }
}
