/*
 * Passes an XmlDocument unchanged to camt_053_001Manager. Adds no behaviour and stays internal.
 */
using System.Xml;

namespace ZALVILIX
{
    internal class camt_053_001_02Manager : camt_053_001Manager
    {
        public camt_053_001_02Manager(XmlDocument document) : base(document)
        {
        }
    }
}
