/*
 * These classes are report filter classes derived from ReportFilter. Their constructors set
 * default ranges, flags and FIDs, and they are COM-visible through their interfaces only.
 * COABasedReportFilter and TransactionListReportFilter leave their date ranges open with the
 * DateTime extremes. AccountStatementBaseReportFilter uses the SqlDateTime limits instead, and it
 * is abstract, so only derived filters get its defaults.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.SqlTypes;

namespace TelneZa
{
	#region CLASS COABasedReportFilter
	[Guid("2138B4DB-ECC6-4B9B-8A85-36D70AD87ACB")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class COABasedReportFilter : ReportFilter, ICOABasedReportFilter
	{
		#region PROPERTIES

		public DateTime DateFrom { get; set; }
		public DateTime DateUntil { get; set; }
		public DateTime PrevDateFrom { get; set; }
        public DateTime PrevDateUntil { get; set; }
        public DateTime BudgetDateFrom { get; set; }
        public DateTime BudgetDateUntil { get; set; }
        public bool WholeProject { get; set; }
        public bool InclAccountCode { get; set; }
        public bool InclZeroGroup { get; set; }
        public bool InclEmptyItem { get; set; }
        public bool InclZeroAccount { get; set; }
        public bool InclZeroCounterResult { get; set; }
        public bool InclInvisibleItem { get; set; }
        public bool ShowAccPercentage { get; set; }
        public bool UseForPreviousYear { get; set; }
        public bool IncludeInactive { get; set; }
        public bool TitleBefore1 { get; set; }
        public bool TitleBefore2 { get; set; }
        public bool TitleBefore3 { get; set; }
        public bool TitleBefore4 { get; set; }
        public bool TitleBefore5 { get; set; }
        public bool TitleAfter1 { get; set; }
        public bool TitleAfter2 { get; set; }
        public bool TitleAfter3 { get; set; }
        public bool TitleAfter4 { get; set; }
        public bool TitleAfter5 { get; set; }
        public int CoaFID { get; set; }
        public int CoaViewFID { get; set; }
        public int AccAreaFID { get; set; }
		#endregion

		/// <summary>
		/// DateFrom and DateUntil span the full DateTime range until narrowed, and so do the
		/// previous-period dates.
		/// </summary>
		public COABasedReportFilter()
		{
			// The budget dates, WholeProject and UseForPreviousYear are not set here, so they keep
			// default(DateTime) and false.
			DateFrom = DateTime.MinValue;
			DateUntil = DateTime.MaxValue;
			PrevDateFrom = DateTime.MinValue;
			PrevDateUntil = DateTime.MaxValue;
			InclEmptyItem = false;
			InclAccountCode = true;
			InclInvisibleItem = false;
			ShowAccPercentage = true;
			InclZeroAccount = false;
			IncludeInactive = false;
			InclZeroCounterResult = true;
			InclZeroGroup = true;

			// Of the leading title flags, only TitleBefore1 starts true.
			TitleBefore1 = true;
			TitleBefore2 = false;
			TitleBefore3 = false;
			TitleBefore4 = false;
			TitleBefore5 = false;

			// All five trailing title flags start true.
			TitleAfter1 = true;
			TitleAfter2 = true;
			TitleAfter3 = true;
			TitleAfter4 = true;
			TitleAfter5 = true;
			// The three FIDs start at -1 rather than 0.
			CoaFID = -1;
			CoaViewFID = -1;
			AccAreaFID = -1;
		}
	}
	#endregion

	#region CLASS AccountStatementBaseReportFilter
	[Guid("9cd7cab8-e510-40e1-b025-731f3729ba9f")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public abstract class AccountStatementBaseReportFilter : ReportFilter, IAccountStatementBaseReportFilter
	{
		#region PROPERTIES

		public DateTime DateFrom { get; set; }
		public DateTime DateUntil { get; set; }
		public bool NewPagePerAccount { get; set; }
		public bool IncludeEmptyItem { get; set; }
		public bool SuppressDetail { get; set; }
		public bool SuppressInvisible { get; set; }
		public bool IncludeInactive { get; set; }
		public bool UseDCPresentation { get; set; }
		public string AccCodeFrom { get; set; }
		public string AccCodeTo { get; set; }
		public int CoaFID { get; set; }
		#endregion

		public AccountStatementBaseReportFilter()
		{
			// The SqlDateTime minimum and maximum, cut to whole days, keep the defaults inside the
			// range that SQL Server datetime can hold, unlike DateTime.MinValue.
			DateFrom = SqlDateTime.MinValue.Value.Date;
			DateUntil = SqlDateTime.MaxValue.Value.Date;
            NewPagePerAccount = false;
			IncludeEmptyItem = false;
			SuppressDetail = false;
			SuppressInvisible = false;
			IncludeInactive = false;
			UseDCPresentation = false;
			// Both account code bounds start as empty strings, not null.
			AccCodeFrom = AccCodeTo = string.Empty;
			CoaFID = -1;
		}
	}
	#endregion

	#region CLASS TransactionListReportFilter
	[Guid("1EE94E0F-4621-4A3B-BA75-AD3C9D7F236D")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class TransactionListReportFilter : ReportFilter, ITransactionListReportFilter
	{
		#region PROPERTIES

		public DateTime DateFrom { get; set; }
		public DateTime DateUntil { get; set; }
		public int TransactionTypeFID { get; set; }
		#endregion

		public TransactionListReportFilter()
		{
			// The dates again span the full DateTime range, and TransactionTypeFID starts at -1.
			DateFrom = DateTime.MinValue;
			DateUntil = DateTime.MaxValue;
			TransactionTypeFID = -1;
		}
	}
	#endregion
}
