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
	/// Gemeinsame Einstellungen der Kontoauszüge
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class AccountStatementBaseReportFilter : ReportFilter, IAccountStatementBaseReportFilter
	{
		public AccountStatementBaseReportFilter()
		{
			this.DateFrom = DateTime.MinValue;
			this.DateUntil = DateTime.MaxValue;
			this.AccCodeFrom = string.Empty;
			this.AccCodeTo = string.Empty;
			this.CoaFID = -1;
		}

		#region IAccountStatementBaseReportFilter Members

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
