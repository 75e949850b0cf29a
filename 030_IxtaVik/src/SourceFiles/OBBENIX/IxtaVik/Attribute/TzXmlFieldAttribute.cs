/*
 * Normalises a VAT group value to a GUID string for XML replacement, mapping integer group numbers
 * through their TzGuidValueAttribute.
 */
namespace IxtaVik
{
    using System;

    public class TzXmlVATGroupIDReplaceField : TzXmlReplaceField
    {
        // Methods
        public TzXmlVATGroupIDReplaceField(object fieldEnum) : base(fieldEnum)
        {
        }

        public override string ReplaceValue(string value)
        {
            // A value that already parses as a GUID is returned unchanged by the final return.
            try
            {
                new Guid(value);
            }
            catch
            {
                int num;
                if (int.TryParse(value, out num))
                {
                    TzGuidValueAttribute attribute = TzAttributProvider.GetAttribute((TzVatGroup) num, typeof(TzGuidValueAttribute)) as TzGuidValueAttribute;
                    if (attribute != null)
                    {
                        // An integer whose TzVatGroup has no such attribute falls through and is
                        // returned as given.
                        return attribute.Value.ToString();
                    }
                }
                else
                {
                    // Text that is neither a GUID nor an integer, including null, becomes the
                    // all-zero GUID string.
                    Guid empty = Guid.Empty;
                    return empty.ToString();
                }
            }
            return value;
        }
    }
}
