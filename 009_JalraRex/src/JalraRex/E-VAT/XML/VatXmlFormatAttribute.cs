/*
 * Attribute that attaches a settable Format string to any code element.
 */
using System;

namespace IxtaVik.E_VAT.XML
{
    public class VatXmlFormatAttribute : Attribute
    {
        public string Format { get; set; }
    }
}
