#region Using directives

using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Liste der Buchungszeilen einer Sammelbuchung (TzCompoundTransactionEditor und seine Masken): Konto, Text,
	/// Soll, Haben, MWST, Kostenstelle, Fremdwährung. Jede Zeile trägt ihre Buchung (TzDataRow) im Tag; die Maske
	/// füllt die Zellen (FillGridRow) und bearbeitet die Buchung in ihren Feldern.
	/// </summary>
	public partial class TzCompoundPostingsGrid : TzGrid
	{
		#region Constants

		public const string COL_ACCOUNT = "accountCode";
		public const string COL_TEXT = "text";
		public const string COL_DEBIT = "debitAmount";
		public const string COL_CREDIT = "creditAmount";
		public const string COL_VAT = "vatCode";
		public const string COL_VATAMOUNT = "vatAmount";
		public const string COL_COSTCENTER = "costCenterCode";
		public const string COL_CURRENCY = "currencyCode";
		public const string COL_FCAMOUNT = "fcAmount";
		public const string COL_EXCHANGERATE = "exchangeRate";
		public const string COL_FREECODE = "freeCode";

		#endregion
		#region Constructor

		public TzCompoundPostingsGrid()
		{
			ReadOnly = true;
			CanAddNewRow = false;
			AllowDelete = true;
			Sortable = false;

			BeginUpdate();
			Columns.Clear();
			AddColumn(COL_ACCOUNT, "Acc", 103210, 60, HorizontalAlignment.Center);
			AddColumn(COL_TEXT, "Text", 103211, 280, HorizontalAlignment.Left);
			AddColumn(COL_DEBIT, "Debit", 103212, 80, HorizontalAlignment.Right);
			AddColumn(COL_CREDIT, "Credit", 103213, 80, HorizontalAlignment.Right);
			AddColumn(COL_VAT, "VAT Code", 103215, 60, HorizontalAlignment.Left);
			AddColumn(COL_VATAMOUNT, "VAT Amount", 103214, 70, HorizontalAlignment.Right);
			AddColumn(COL_COSTCENTER, "CC#", 34618, 60, HorizontalAlignment.Left);
			AddColumn(COL_CURRENCY, "Curr.", 103216, 40, HorizontalAlignment.Center);
			AddColumn(COL_FCAMOUNT, "F.-Amount", 103217, 80, HorizontalAlignment.Right);
			AddColumn(COL_EXCHANGERATE, "Ex.-Rate", 103218, 60, HorizontalAlignment.Right);
			AddColumn(COL_FREECODE, "Free", 103200, 50, HorizontalAlignment.Left);
			EndUpdate();
		}

		#endregion
		#region Methods

		/// <summary>
		/// Die Hauptzeile: die erste Buchung des Belegs (bei Rechnungen die Buchung auf das Konto der Partei,
		/// bei wiederkehrenden Buchungen die Abgrenzung); null ohne Zeilen.
		/// </summary>
		public TzRow GetMainRow()
		{
			return Rows.Count > 0 ? Rows[0] : null;
		}

		/// <summary>
		/// Beleg mit zwei Zeilen auf verschiedenen Seiten: die Gegenbuchung (zweite Zeile, Leitwährung, ohne MWST)
		/// übernimmt den Bruttobetrag der Hauptzeile, damit der Beleg ausgeglichen bleibt.
		/// </summary>
		public void AdjustContraPostingIfNeeded()
		{
			if (Rows.Count != 2)
				return;
			TzDataRow main = Rows[0].Tag as TzDataRow;
			TzDataRow contra = Rows[1].Tag as TzDataRow;
			if (main == null || contra == null)
				return;
			bool isDebit = contra[TzPostingFilter.isDebit].BooleanValue;
			if (main[TzPostingFilter.isDebit].BooleanValue == isDebit
				|| contra[TzPostingFilter.fcAmount].DecimalValue != 0 || contra[TzPostingFilter.vatFID].IntValue > 0)
				return;

			// Bruttobetrag der Hauptzeile (100%-Codes buchen den ganzen Betrag als Steuer)
			decimal amount = main[TzPostingFilter.amount].DecimalValue;
			if (main[TzPostingFilter.vatPercent].DecimalValue != 100)
				amount += main[TzPostingFilter.vatAmount].DecimalValue;
			if (contra[TzPostingFilter.amount].DecimalValue == amount)
				return;

			contra[TzPostingFilter.amount].Value = amount;
			contra[TzPostingFilter.vatAmount].Value = 0m;
			contra[TzPostingFrnFilter.grossAmount].Value = amount;
			Rows[1][COL_DEBIT].Value = isDebit ? TzFormat.ConvertCurrencyToString(amount) : string.Empty;
			Rows[1][COL_CREDIT].Value = isDebit ? string.Empty : TzFormat.ConvertCurrencyToString(amount);
			Invalidate();
		}

		private void AddColumn(string name, string caption, int captionID, int width, HorizontalAlignment align)
		{
			TzColumn column = new TzColumn(name, caption);
			column.CaptionID = captionID;
			column.Width = width;
			column.TextAlign = align;
			column.AllowEdit = false;
			Columns.Add(column);
		}

		#endregion
	}
}
