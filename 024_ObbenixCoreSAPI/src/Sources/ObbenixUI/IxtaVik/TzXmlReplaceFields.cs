/*
 * Replace fields that normalize GUID-valued XML fields. A value that already parses as a Guid is
 * returned unchanged. Otherwise the report ID field gets a new random GUID, and the VAT group
 * field maps an integer to the GUID on its enum attribute.
 */
using System;
using System.Xml;

namespace IxtaVik
{

    public class TzXmlReportIDReplaceField : TzXmlReplaceField
    {
        public TzXmlReportIDReplaceField(Object fieldEnum)
            : base(fieldEnum)
        {
        }

        public override Enum MasterValueField
        {
            get { return TzReportFilter.reportID; }
        }

        public override string ReplaceValue(string value)
        {
            try
            {
                // The Guid is built only to test parsing; a failure moves control into the catch
                // block.
                Guid guid = new Guid(value);
            }
            catch
            {
                // Each unparsable value gets its own new random GUID.
                Guid newGuid = Guid.NewGuid();
                return newGuid.ToString();
            }

            return value;
        }
    }

    public class TzXmlVATGroupIDReplaceField : TzXmlReplaceField
    {
        public TzXmlVATGroupIDReplaceField(Object fieldEnum)
            : base(fieldEnum)
        {
        }

        public override string ReplaceValue(string value)
        {
            try
            {
                Guid guid = new Guid(value);
            }
            catch
            {
                int vg;
                if (int.TryParse(value, out vg))
                {
                    // For example, "3" is cast to TzVatGroup 3, and that member's
                    // TzGuidValueAttribute supplies the GUID.
                    var vgAttr = TzAttributProvider.GetAttribute((TzVatGroup)vg, typeof(TzGuidValueAttribute)) as TzGuidValueAttribute;
                    if (vgAttr != null)
                    {
                        Guid newGuid = vgAttr.Value;
                        return newGuid.ToString();
                    }
                }
                else
                {
                    // Text that is neither a GUID nor an integer becomes Guid.Empty.
                    var newGuid = Guid.Empty;
                    return newGuid.ToString();
                }
            }
            // An integer whose enum member has no GUID attribute reaches here and is returned
            // unchanged.
            return value;
        }
    }
}
