using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Auswahl der Bankverbindungs-Einstellungen (Tabelle BankConnectionSettings) in der Bankkonten-Liste;
	/// Tag jeder Zeile ist ihr TzDataRow
	/// </summary>
	public class TzBankConnectionButtonEdit : TzButtonEdit
	{

		public TzBankConnectionButtonEdit() : base()
		{
		}

		protected override void InitControl()
		{
			base.InitControl();
			InitializeComponent();

			BeginUpdate();

			Grid.Name = "BankConnectionButtonEditGrid";

			// Spalten der Auswahlliste
			Columns.Clear();

			TzColumn col;

			col = new TzColumn("name", "Name");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 120;
			Columns.Add(col);

			{	// Suche
				AddSearchColumn(col);
			}

			col = new TzColumn("description", "Description");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 200;
			Columns.Add(col);

			{	// Suche
				AddSearchColumn(col);
			}

			EndUpdate();

			DefaultColumnIndex = 0;
		}

		/// <summary>Anzeige einer Einstellung: ihr Name</summary>
		public static string NameStringMethod(TzDataRow row)
		{
			return row[TzBankConnectionSettingsFilter.name].StringTrimValue;
		}

		public override void ImportFromTable(DataTable dt)
		{
			ImportFromTable(new TzDataTable(dt));
		}

		public override void ImportFromTable(TzDataTable dt)
		{
			BeginUpdate();
			Clear();
			// leere Einstellung (keine Bankverbindung) als Vorgabe
			TzDataRow defValue		= new TzDataRow(TzTable.BankConnectionSettings);
			defValue.ToStringMethod	= NameStringMethod;

			DefaultValue			= defValue;

			// Zeilen zuerst sammeln und in einem Schritt zufügen
			List<TzRow> items = new List<TzRow>(dt.Rows.Count);

			foreach (TzDataRow r in dt.Rows)
			{
				TzRow row = NewItem(r);
				items.Add(row);
			}

			Items.AddRange(items);
			EndUpdate();
		}

		public override TzRow NewItem(TzDataRow dataRow)
		{
			TzRow row					= base.NewItem(dataRow);
			row.Tag						= dataRow;
			row["name"].Value			= dataRow[TzBankConnectionSettingsFilter.name].StringTrimValue;
			row["description"].Value	= dataRow[TzBankConnectionSettingsFilter.description].StringTrimValue;
			return						row;
		}

		protected override void FillRow(TzRow row, TzDataRow dataRow)
		{
			base.FillRow(row, dataRow);
			dataRow.ToStringMethod = NameStringMethod;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.ButtonText = "...";
			this.ButtonWidth = 17;
			this.ButtonWidthPercent = 16;
			this.Caption = "Bank Connections...";
			this.EditStyle	= TzButtonEditStyle.besShowButton;
			this.Name = "TzBankConnectionButtonEdit";
			this.Size = new System.Drawing.Size(112, 20);
		}
		#endregion

	}

}
