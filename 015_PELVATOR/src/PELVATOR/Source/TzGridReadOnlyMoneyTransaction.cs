using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Buchungen eines Kontos als Liste (Geldseite TzMoneyNavPane, Fenster der Kontobuchungen): Datum, Beleg, Text,
	/// Gegenkonto, Soll/Haben (auf der Geldseite Einnahme/Ausgabe) und Saldo aus der Tabelle "Posting" der Antwort.
	/// Doppelklick öffnet den Beleg im Buchungsfenster (TransactionForm).
	/// </summary>
	public class TzGridReadOnlyMoneyTransaction : TzGridReadOnly
	{
		#region Fields

		private TzMoneyTransactionGridMode viewMode = TzMoneyTransactionGridMode.Mode;
		private int topValue;

		#endregion
		#region Constructor

		public TzGridReadOnlyMoneyTransaction()
		{
			BeginUpdate();
			AddColumn("docDate", "Date", 70, 103214, new TzGridDatePicker());
			AddColumn("docNum", "Doc #", 60, 103215, null);
			AddColumn("text", "Text", 260, 103211, null);
			AddColumn("contraAccountCode", "Contra acc.", 70, 103210, null);
			AddColumn("debitAmount", "Debit", 90, 103212, MoneyEdit());
			AddColumn("creditAmount", "Credit", 90, 103213, MoneyEdit());
			AddColumn("balance", "Balance", 90, 103222, MoneyEdit());
			EndUpdate();
			MouseDoubleClicked += new EventHandler(Grid_MouseDoubleClicked);
		}

		#endregion
		#region Properties

		/// <summary>Wo die Liste steht: Geldseite (Mode), Konteneditor, Fenster der Kontobuchungen.</summary>
		[DefaultValue(TzMoneyTransactionGridMode.Mode)]
		public TzMoneyTransactionGridMode ViewMode
		{
			get { return viewMode; }
			set
			{
				viewMode = value;
				SetCaptionsDebitCredit();
			}
		}
		/// <summary>Das Buchungsfenster, in dem ein Doppelklick den Beleg öffnet (null: ein neues über dem Fenster der Liste).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzTransactionForm TransactionForm { get; set; }
		/// <summary>Erste sichtbare Zeile nach dem Füllen.</summary>
		[DefaultValue(0)]
		public int TopValue
		{
			get { return topValue; }
			set { topValue = Math.Max(0, value); }
		}

		#endregion
		#region Methods

		/// <summary>Füllt die Liste mit der Tabelle "Posting" (sonst der ersten Tabelle) und wählt die Buchung selectedTransactionID.</summary>
		public void Fill(DataSet ds, Guid selectedTransactionID = default(Guid))
		{
			DataTable table = ds == null ? null : (ds.Tables["Posting"] ?? (ds.Tables.Count > 0 ? ds.Tables[0] : null));
			BeginUpdate();
			try
			{
				SetDataSource("postingID", table);
				if (DataSource == null)
					return;
				int select = -1;
				if (selectedTransactionID != Guid.Empty && table.Columns.Contains("transactionFID"))
				{
					for (int i = 0; i < DataSource.Count; i++)
					{
						if (DataSource[i]["transactionFID"] is Guid && (Guid)DataSource[i]["transactionFID"] == selectedTransactionID)
						{
							select = i;
							break;
						}
					}
				}
				if (select >= 0)
					SelectRow(select, true);
				else if (topValue > 0 && topValue < DataSource.Count)
					SelectRow(topValue, true, false);
			}
			finally
			{
				EndUpdate();
			}
		}
		/// <summary>Leert die Liste.</summary>
		public void Clear()
		{
			SetDataSource(String.Empty, null);
		}
		/// <summary>Überschriften der Beträge: auf der Geldseite Einnahme/Ausgabe, sonst Soll/Haben.</summary>
		public void SetCaptionsDebitCredit()
		{
			bool money = viewMode == TzMoneyTransactionGridMode.Mode;
			foreach (TzColumnReadOnly column in Columns)
			{
				if (column.Name == "debitAmount")
					column.CaptionID = money ? 520043 : 103212;
				else if (column.Name == "creditAmount")
					column.CaptionID = money ? 520044 : 103213;
			}
		}

		private void AddColumn(string name, string caption, int width, int captionID, Control editControl)
		{
			TzColumnReadOnly column = new TzColumnReadOnly(name, caption);
			column.Width = width;
			column.AllowEdit = false;
			column.CaptionID = captionID;
			if (editControl != null)
				column.EditControl = editControl;
			Columns.Add(column);
		}
		private static TzGridNumberEdit MoneyEdit()
		{
			TzGridNumberEdit edit = new TzGridNumberEdit();
			edit.InputType = TzInputType.Money;
			edit.TextAlign = HorizontalAlignment.Right;
			return edit;
		}

		/// <summary>Doppelklick: den Beleg der Zeile im Buchungsfenster öffnen.</summary>
		private void Grid_MouseDoubleClicked(object sender, EventArgs e)
		{
			if (SelectedRowIndexes.Count == 0 || DataSource == null)
				return;
			DataRow row = GetRowByIndex(SelectedRowIndexes[0]);
			if (row == null || !row.Table.Columns.Contains("transactionFID") || !(row["transactionFID"] is Guid))
				return;
			TzTransactionForm form = TransactionForm ?? TzTransactionForm.Create(FindForm());
			TzTransactionType type = row.Table.Columns.Contains("transactionTypeFID") && !(row["transactionTypeFID"] is DBNull)
				? (TzTransactionType)Convert.ToInt32(row["transactionTypeFID"]) : TzTransactionType.Simple;
			TzTransactionEditorType editorType = type == TzTransactionType.Simple ? TzTransactionEditorType.SimpleTransaction : TzTransactionEditorType.CompoundTransaction;
			form.GetTransaction(editorType, type, (Guid)row["transactionFID"]);
		}

		#endregion
	}
}
