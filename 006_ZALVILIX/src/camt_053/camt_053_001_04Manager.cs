/*
 * Passes an XmlDocument unchanged to camt_053_001Manager, adding no behaviour of its own.
 */
using System.Xml;

namespace ZALVILIX
{
    public class camt_053_001_04Manager : camt_053_001Manager
    {
        public camt_053_001_04Manager(XmlDocument document) : base(document)
        {

        }
    }
}
