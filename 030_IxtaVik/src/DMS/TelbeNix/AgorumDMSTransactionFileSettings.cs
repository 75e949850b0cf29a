/*
 * Two Agorum file settings variants: transaction lookups add client, fiscal year and document
 * number, and invoice lookups add client, person role and invoice number. Link building is
 * inherited unchanged.
 */
using RenvaVex;
using System.Xml.Serialization;
using IxtaVik;

namespace TelbeNix
{
    /// <summary>
    /// DMS transaction settings for Agorum DMS
    /// </summary>
    public class AgorumDMSTransactionFileSettings : AgorumDMSFileSettings, IDMSTransactionFileSettings
    {
        public string ClientName { get; set; }
        public string FiscalYearName { get; set; }
        public int DocNum { get; set; }
    }

    /// <summary>
    /// Agorum DMS invoice settings
    /// </summary>
    public class AgorumDMSInvoiceFileSettings : AgorumDMSFileSettings, IDMSInvoiceFileSettings
    {
        #region Properties
        public string ClientName { get; set; }
        public TzPersonRole PersonRole { get; set; }
        public int InvoiceNum { get; set; }
        #endregion
    }
}
