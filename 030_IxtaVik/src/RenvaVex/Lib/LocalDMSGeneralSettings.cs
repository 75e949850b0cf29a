/*
 * Fills the hooks of the base DMS settings class with fixed answers for a local setup, reporting
 * the Obbenix DMS type.
 */
using System.Xml;
using System.Xml.Serialization;
using TelbeNix;
using GXml = System.Xml;

namespace RenvaVex
{
    public class LocalDMSGeneralSettings:BaseDMSGeneralSettings
    {
        #region BaseDMSGeneralSettings Overrides
        protected override   TelbeNix.DMSType OnGetDMSType()
        {
            return DMSType.Obbenix;
        }
      
        protected override bool OnGetIsCorrect()
        {
            return true;
        }

        /// <summary>
        /// Returns null rather than an empty array, so the base class gets no list of properties to
        /// skip.
        /// </summary>
        protected override string[] OnIgnoreCompareProperties()
        {            
            return null;
        }


        protected override string OnGetInfoString()
        {
            return string.Empty;
        }

        #endregion

    }
}
