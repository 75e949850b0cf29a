using System;

namespace IxtaVik
{
    public class TzXmlReportIDReplaceField : TzXmlReplaceField
    {
        public TzXmlReportIDReplaceField(object fieldEnum) : base(fieldEnum) { }

        public override Enum MasterValueField
        {
            get
            {
                return TzReportFilter.reportID;
            }
        }

        public override string ReplaceValue(string value)
        {
            // " In vertraulichen Berichten müssen neue GUIDs verwendet
            //   werden. Als vertraulich gelten sowohl normale, vertrauliche
            //   Berichte als auch Standortberichte"
            // " Confidential reports always need a unique GUID except 
            //   when they are already of the GUID type"
            try
            {
                // Allow if we can parse the guid
                new Guid(value);
            }
            catch
            {
                // Otherwise (if there's a non guid value in there, we create
                // a new GUID ...
                Guid newGuid = Guid.NewGuid();
                // ... and return this guid as string.
                return newGuid.ToString();
            }
            // In other cases return the guid unchanged
            return value;
        }
    }
}
