using System;

namespace IxtaVik
{
    /// <summary>
    /// Text and tooltip of a localization string
    /// </summary>
    public class TzLocalizationInfo
    {
        public int StringID;
        public String Text;
        public String ToolTipText;

        /// <summary>
        /// Text and tooltip of a localization string
        /// </summary>
        public TzLocalizationInfo(int StringID, String Text, String ToolTipText)
        {
            this.StringID     = StringID;
            this.Text         = Text;
            this.ToolTipText  = ToolTipText;
        }
    }
}
