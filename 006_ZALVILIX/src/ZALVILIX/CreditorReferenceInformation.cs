/*
 * Plain pair of a reference type and reference value.
 */
using System;

namespace ZALVILIX
{
    public class CreditorReferenceInformation
    {
        public string Type { get; set; }
        public string Ref { get; set; }
    }
}
