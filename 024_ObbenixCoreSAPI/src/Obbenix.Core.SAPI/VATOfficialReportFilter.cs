/*
 * Carries the options of the official VAT report. With no constructor, every property starts at
 * its language default. Flags are false, the offsets, CurrencyFID and ExchangeRate are zero,
 * CreatorDetails is null and both dates are DateTime.MinValue.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel
{

	[Guid("6963156A-B681-4779-9667-875E807C9E5B")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class VATOfficialReportFilter : ReportFilter, IVATOfficialReportFilter
	{
        #region IVATOfficialReportFilter Members

        public bool EmptyBlank { get; set; }

        public bool IsReconciliation { get; set; }

        public bool IsRatePreprinted { get; set; }

        public bool DeductPreviousReports { get; set; }

        public int OffsetTop { get; set; }

        public int OffsetLeft { get; set; }

        public int CurrencyFID { get; set; }

        public decimal ExchangeRate { get; set; }

        public string CreatorDetails { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateUntil { get; set; }

        #endregion
    }
}
