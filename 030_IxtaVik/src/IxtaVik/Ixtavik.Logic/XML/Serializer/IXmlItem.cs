/*
 * Contract for objects that render themselves as one XmlElement.
 */
using System.Xml;

namespace IxtaVik.E_VAT.XML
{
    public interface IXmlItem
    {
        XmlElement GetXmlElement();
    }
}
