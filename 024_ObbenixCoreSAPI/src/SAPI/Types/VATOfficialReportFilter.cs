/*
 * Defines a dispatch-only COM filter that extends IReportFilter for an official VAT report. It
 * covers the date range, print offsets, currency and exchange rate, several bool flags and the
 * creator details, with DispIds 1 to 11 fixed.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
	[Guid("B427E805-367B-493A-9356-374B8FB63318")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IVATOfficialReportFilter : IReportFilter
	{
		[DispId(1)]
		System.DateTime DateFrom 
		{
			get; set;
		}

		[DispId(2)]
		System.DateTime DateUntil 
		{
			get; set;
		}

		[DispId(3)]
		bool EmptyBlank 
		{
			get; set;
		}

		[DispId(4)]
		bool IsReconciliation
		{
			get; set;
		}

		[DispId(5)]
		bool IsRatePreprinted
		{
			get; set;
		}

		[DispId(6)]
		bool DeductPreviousReports
		{
			get; set;
		}

		[DispId(7)]
		int OffsetTop
		{
			get; set;
		}

		[DispId(8)]
		int OffsetLeft
		{
			get; set;
		}

		/// <summary>
		/// The currency is referenced by ID, and the exchange rate is held separately as a decimal.
		/// </summary>
		[DispId(9)]
		int CurrencyFID
		{
			get; set;
		}

		[DispId(10)]
		decimal ExchangeRate
		{
			get; set;
		}

		// Creator of the Report
		[DispId(11)]
		string CreatorDetails
		{
			get; set;
		}
	}
}
