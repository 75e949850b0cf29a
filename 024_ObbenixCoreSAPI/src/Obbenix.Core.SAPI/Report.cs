/*
 * Wraps a row of the report table and turns its stored type into the matching filter object.
 * CreateReportFilter casts Type to TzReportType, looks up the attribute declared for it and picks
 * a filter class by the attribute's settings type. The caller gets back a filter carrying the
 * properties that kind of report takes.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
	/// <summary>
	/// A Obbenix Report
	/// </summary>
	[Guid("7F1EF599-2BB3-4BE8-82EF-8057EBA50385")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class Report : TzDataRow, IReport
	{
		public Report()
			: base(TzTable.Report)
		{
		}

		#region IReport Members

		public Guid ID
		{
			get { return this[TzReportFilter.reportID].GuidValue; }
			set { this[TzReportFilter.reportID].Value = value; }
		}

		/// <summary>
		/// The name is read and written through the TzReportFrnFilter key set, while ID and Type
		/// use TzReportFilter.
		/// </summary>
		public string Name
		{
			get { return this[TzReportFrnFilter.name].StringTrimValue; }
			set { this[TzReportFrnFilter.name].Value = value; }
		}

		public int Type
		{
			get { return this[TzReportFilter.reportType].IntValue; }
			set { this[TzReportFilter.reportType].Value = value; }
		}


		/// <summary>
		/// Erstellt ein gemäss Definition für diesen Report gültiges ReportFilter Objekt um später den Report auf dem Server starten zu können
		/// </summary>
		public IReportFilter CreateReportFilter()
		{
			// A report type with no attribute yields a plain ReportFilter.
			TzReportAttribute attr = TzAttributProvider.GetAttribute<TzReportAttribute>((TzReportType)this.Type);
			if (attr == null)
				return new ReportFilter();

			// Several settings types share one filter class. For example, COA_Budget and
			// FinancialStatement both yield COABasedReportFilter, while COA_Generic gets the
			// subclass with its extra switches.
			switch (attr.ReportSettingsType)
			{
				case TzReportSettingsType.coa:
				case TzReportSettingsType.coa_withPrevFY:
				case TzReportSettingsType.coa_withPrevFYandBudget:
				case TzReportSettingsType.COA_Budget:
				case TzReportSettingsType.COA_Technical:
				case TzReportSettingsType.COA_StartingBalance:
				case TzReportSettingsType.CostCenter:
				case TzReportSettingsType.CostCenterSingle:
				case TzReportSettingsType.ProjectSingle:
				case TzReportSettingsType.FinancialStatement:
					return new COABasedReportFilter();
				case TzReportSettingsType.COA_Generic:
					return new COAGenericReportFilter();
				case TzReportSettingsType.AccountStatement:
					return new AccountStatementReportFilter();
				case TzReportSettingsType.AccountStatementCostCenter:
					return new AccountStatementCostCenterReportFilter();
				case TzReportSettingsType.AccountStatementBudget:
					return new AccountStatementBudgetReportFilter();
				case TzReportSettingsType.VATControl:
					return new VATControlReportFilter();
				case TzReportSettingsType.VATOfficial:
					return new VATOfficialReportFilter();
				case TzReportSettingsType.TransactionList:
					return new TransactionListReportFilter();
			}
			// Any settings type without a case above also falls back to a plain ReportFilter.
			return new ReportFilter();
		}

		#endregion
	}
}
