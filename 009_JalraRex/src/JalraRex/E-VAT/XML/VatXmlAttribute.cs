/*
 * Marks a class with the XML namespace URI and prefix its elements are written under; as a
 * comparer, two instances are equal when both strings match.
 */
using System;
using System.Collections.Generic;

namespace IxtaVik.E_VAT.XML
{
    public class VatXmlAttribute : Attribute, IEqualityComparer<VatXmlAttribute>
    {
        public string Namespace { get; set; }
        public string Prefix { get; set; }

        public bool Equals(VatXmlAttribute x, VatXmlAttribute y)
        {
            return x.Namespace == y.Namespace && x.Prefix == y.Prefix;
        }

        public int GetHashCode(VatXmlAttribute obj)
        {
            return obj.GetHashCode();
        }
    }
}
