/*
 * Replace fields that normalize date strings and return a string instead of a parsed date when the
 * value does not parse.
 */
using System;
using System.Xml;

namespace IxtaVik
{
    public class TzXmlDateOffsetReplaceField : TzXmlReplaceField
    {
        public TzXmlDateOffsetReplaceField(object fieldEnum)
            : base(fieldEnum) { }

        public override string ReplaceValue(string value)
        {
            string newValue = value;
            try
            {
                // DateTime keeps the clock time and drops the offset, so Local mode writes it with
                // this machine's offset; on a parse failure the original value is returned.
                DateTime dt = DateTimeOffset.Parse(value).DateTime;
                newValue = XmlConvert.ToString(dt, XmlDateTimeSerializationMode.Local);
            }
            catch { };

            return newValue;
        }
    }

    public class TzXmlDateReplaceFieldAttribute : TzXmlReplaceField
    {
        public TzXmlDateReplaceFieldAttribute(object fieldEnum)
            : base(fieldEnum) { }

        public override string ReplaceValue(string value)
        {
            // Only the text before the first 'T' is parsed, so the time is dropped and a parsed
            // date comes back in sortable 's' form at midnight.
            int tPos = value.ToUpper().IndexOf("T");
            string s = value;
            if (tPos != -1)
            {
                s = value.Substring(0, tPos);
            }
            DateTime dummy;
            if (!DateTime.TryParse(s, out dummy))
                return s;
            else
                return dummy.ToString("s");
        }
    }
}
