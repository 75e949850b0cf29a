using System;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Eine Betragsspalte des Mehrspaltenberichts (Kontenplan mehrere Beträge, Bilanz): Geschäftsjahr, Zeitraum
	/// (Datum oder Joker) und Titel; die Nachfahren tragen die Angaben ihrer Spaltenart. Der Eigenschaftsdialog
	/// (TzFormReportMultiAmountEdit) bearbeitet sie, TzReportCOAMultiAmountPropertiesControl schreibt sie in die
	/// Filterspalten columnType1..12, fiscalYearFID1..12, dateFrom1..12 usw., die der Server (JalraRex TzMultiAmountReport) liest.
	/// </summary>
	public class TzMultiAmountValue
	{
		public virtual TzAmountReportColumnType ColumnType
		{
			get { return TzAmountReportColumnType.none; }
		}

		public int FiscalYearFID = -1;
		public bool IsPreviousFiscalYear;
		public DateTime DateFrom = DateTime.MinValue;
		public DateTime DateTo = DateTime.MinValue;
		public string DateFromJoker = string.Empty;
		public string DateToJoker = string.Empty;
		public string BalanceTitle = string.Empty;
		public string PLTitle = string.Empty;
		public bool columnInclCompare;
	}

	/// <summary>Spalte Saldo (mit oder ohne Vortrag).</summary>
	public class TzMultiAmountBalanceValue : TzMultiAmountValue
	{
		public override TzAmountReportColumnType ColumnType
		{
			get { return TzAmountReportColumnType.balance; }
		}

		public bool BalanceCF;
	}

	/// <summary>Spalte Budget.</summary>
	public class TzMultiAmountBudgetValue : TzMultiAmountValue
	{
		public override TzAmountReportColumnType ColumnType
		{
			get { return TzAmountReportColumnType.budget; }
		}

		public int BudgetFID = -1;
		public string Budget = string.Empty;
	}

	/// <summary>Spalte Kostenstellen von ... bis.</summary>
	public class TzMultiAmountCostCenterValue : TzMultiAmountValue
	{
		public override TzAmountReportColumnType ColumnType
		{
			get { return TzAmountReportColumnType.costCenter; }
		}

		public string CostCenterFrom = string.Empty;
		public int CostCenterFromFID = -1;
		public string CostCenterTo = string.Empty;
		public int CostCenterToFID = -1;
	}

	/// <summary>Spalte Budget der Kostenstellen von ... bis.</summary>
	public class TzMultiAmountCostCenterBudgetValue : TzMultiAmountValue
	{
		public override TzAmountReportColumnType ColumnType
		{
			get { return TzAmountReportColumnType.costCenterBudget; }
		}

		public string CostCenterFrom = string.Empty;
		public int CostCenterFromFID = -1;
		public string CostCenterTo = string.Empty;
		public int CostCenterToFID = -1;
		public int BudgetFID = -1;
		public string BudgetCode = string.Empty;
	}

	/// <summary>Spalte Differenz: Formel über andere Spalten ("[1]-[2]"), wahlweise in Prozent.</summary>
	public class TzMultiAmountDifferenceValue : TzMultiAmountValue
	{
		public override TzAmountReportColumnType ColumnType
		{
			get { return TzAmountReportColumnType.formula; }
		}

		public string Formula = string.Empty;
		public bool Percentage;
	}
}
