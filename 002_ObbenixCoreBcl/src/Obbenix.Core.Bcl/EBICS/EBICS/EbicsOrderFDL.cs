/*
 * Download order of type "FDL" whose parameters are built from the date range, the file format and
 * the settings' country code.
 */
using System;

namespace LanviRa.EBICS
{
    public class EbicsOrderFDL : EbicsDownloadOrder
    {

        public EbicsOrderFDL(EBICSBankSettings settings, DateTime startDate, DateTime endDate, string fileFormat)
            : base("FDL", settings, new FDLOrderParams(startDate, endDate, fileFormat, settings.CountryCode))
        {
        }
    }
}
