using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
	/// <summary>
	/// Filter für einen Report ohne eigene Einstellungen; Basis der übrigen Report-Filter
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class ReportFilter : IReportFilter
	{
		#region IReportFilter Members

		public bool PrintCurrentDate { get; set; }

		public string AdditionalTitle { get; set; } = string.Empty;

		#endregion
	}

	/// <summary>
	/// Kontoauszug
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class AccountStatementReportFilter : AccountStatementBaseReportFilter, IAccountStatementReportFilter
	{
		public bool IncludeCCPostings { get; set; }
	}

	/// <summary>
	/// Kontoauszug einer Kostenstelle
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class AccountStatementCostCenterReportFilter : AccountStatementBaseReportFilter, IAccountStatementCostCenterReportFilter
	{
		public string CostCenterCode { get; set; } = string.Empty;
	}

	/// <summary>
	/// Kontoauszug mit Budget
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class AccountStatementBudgetReportFilter : AccountStatementBaseReportFilter, IAccountStatementBudgetReportFilter
	{
		public int BudgetFID { get; set; } = -1;
	}

	/// <summary>
	/// MWST-Kontrollbericht
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class VATControlReportFilter : ReportFilter, IVATControlReportFilter
	{
		public DateTime DateFrom { get; set; } = DateTime.MinValue;
		public DateTime DateUntil { get; set; } = DateTime.MaxValue;
		public bool WithDetails { get; set; }
	}

	/// <summary>
	/// Buchungsliste
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class TransactionListReportFilter : ReportFilter, ITransactionListReportFilter
	{
		public DateTime DateFrom { get; set; } = DateTime.MinValue;
		public DateTime DateUntil { get; set; } = DateTime.MaxValue;
		public int TransactionTypeFID { get; set; } = -1;
	}
}
