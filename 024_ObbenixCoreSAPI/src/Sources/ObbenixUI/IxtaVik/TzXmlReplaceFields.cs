using System;
using System.Xml;

namespace IxtaVik
{
    public class TzXmlDateReplaceField : TzXmlReplaceField
    {
        public TzXmlDateReplaceField(Object fieldEnum)
            : base(fieldEnum)
        {
        }
        public override string ReplaceValue(string value)
        {
            var s = value;

            var tOffset = value.ToUpper().IndexOf("T");
            if (tOffset != -1)
                s = value.Substring(0, tOffset);

            DateTime dt;
            if (DateTime.TryParse(s, out dt))
            {
                return dt.ToString("s");
            }
            return s;
        }
    }

    public class TzXmlDateOffsetReplaceField : TzXmlReplaceField
    {
        public TzXmlDateOffsetReplaceField(Object fieldEnum)
            : base(fieldEnum)
        {
        }
		
        public override string ReplaceValue(string value)
        {
            var s = value;

            try
            {
                s = XmlConvert.ToString(DateTimeOffset.Parse(value).DateTime, XmlDateTimeSerializationMode.Local);
            }
            catch
            {
            }

            return s;
        }
    }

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
                Guid guid = new Guid(value);
            }
            catch
            {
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
                    var vgAttr = TzAttributProvider.GetAttribute((TzVatGroup)vg, typeof(TzGuidValueAttribute)) as TzGuidValueAttribute;
                    if (vgAttr != null)
                    {
                        Guid newGuid = vgAttr.Value;
                        return newGuid.ToString();
                    }
                }
                else
                {
                    var newGuid = Guid.Empty;
                    return newGuid.ToString();
                }
            }
            return value;
        }
    }


    public abstract class TzXmlReplaceField : Attribute
    {
        public readonly String Name;

        private Enum m_fieldEnum;

        public TzXmlReplaceField(Object fieldEnum)
        {
            m_fieldEnum = (Enum)fieldEnum;
            this.Name = TzAttributProvider.GetShortName((Enum)fieldEnum).ToUpper();
        }

        public virtual Enum MasterValueField { get { return m_fieldEnum; } }

        public abstract String ReplaceValue(String value);
    }
}
