/*
 * COM dispatch interfaces extend IReportFilter with the settings for two VAT reports: a control
 * report over a date range with optional details, and an official report with a date range, layout
 * offsets, currency and exchange rate.
 */
using System;
using System.Runtime.InteropServices;

// XPRPT: Public interfaces for report filters
namespace TelneZa
{
	#region Filters
	#region VAT Reports
	[ComVisible(true)]
	[Guid("6DBC0C38-B801-492F-8E7B-59290AB89F4F")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IVATControlReportFilter : IReportFilter
	{
		[DispId(1)]
		DateTime DateFrom { get; set; }

		[DispId(2)]
		DateTime DateUntil {  get; set; }

		[DispId(3)]
		Boolean WithDetails { get; set; }	
	}

	[ComVisible(true)]
	[Guid("EFDD98CE-55A0-497C-AEE9-DE5DF6160B32")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IVATOfficialReportFilter : IReportFilter
	{
		[DispId(1)]
		DateTime DateFrom { get; set; }

		[DispId(2)]
		DateTime DateUntil { get; set; }

		[DispId(3)]
		Boolean EmptyBlank { get; set; }

		[DispId(4)]
		Boolean IsReconciliation { get; set; }

		[DispId(5)]
		Boolean IsRatePreprinted { get; set; }

		[DispId(6)]
		Boolean DeductPreviousReports { get; set; }

		[DispId(7)]
		Int32 OffsetTop { get; set; }

		[DispId(8)]
		Int32 OffsetLeft { get; set; }

		[DispId(9)]
		Int32 CurrencyFID { get; set; }

		/// <summary>
		/// ExchangeRate is a Decimal without the Currency marshalling that IVAT's Quote and Rate
		/// use, so COM clients receive it as a plain decimal value.
		/// </summary>
		[DispId(10)]
		Decimal ExchangeRate { get; set; }

		[DispId(11)]
		String CreatorDetails { get; set; }
	}
	#endregion
	#endregion
}
