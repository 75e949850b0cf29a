/*
 * Builds the item's own XML element inside a given document for an EBICS version.
 */
using System.Xml;

namespace LanviRa.EBICS
{
    public interface IEbicsXmlItem
    {
        XmlElement GenerateXml(XmlDocument xmlDocument, EbicsVersion version);
    }
}
