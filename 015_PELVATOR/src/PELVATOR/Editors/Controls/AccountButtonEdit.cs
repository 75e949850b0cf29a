using System;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Kontenauswahl der Buchungsmasken: die Konten (Tabelle "Account" der Belegdaten) mit Nummer, Name und Währung;
	/// im Feld steht die Kontonummer, der Schlüssel ist die accountID.
	/// </summary>
	public class AccountButtonEdit : TableButtonEdit
	{
		private bool m_IsMoney;

		public AccountButtonEdit() : base(true)
		{
		}

		/// <summary>Nur Geldkonten (Kasse, Bank: isMoneyAcc) stehen zur Auswahl.</summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool isMoney
		{
			get { return m_IsMoney; }
			set
			{
				m_IsMoney = value;
				if (dt != null)
					DataTable = dt;
			}
		}
		/// <summary>Geldkonten erscheinen in der Liste fett.</summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool isMarkMoney { get; set; }

		/// <summary>Mit isMoney bleiben nur die Geldkonten.</summary>
		protected override void SetData(System.Data.DataTable table)
		{
			if (m_IsMoney && table != null && table.Columns.Contains("isMoneyAcc"))
			{
				System.Data.DataTable money = table.Clone();
				foreach (System.Data.DataRow row in table.Rows)
				{
					if (row.RowState != System.Data.DataRowState.Deleted && row["isMoneyAcc"] is bool && (bool)row["isMoneyAcc"])
						money.ImportRow(row);
				}
				table = money;
			}
			base.SetData(table);
		}
		/// <summary>Mit isMarkMoney: Geldkonten fett.</summary>
		public override void OnRefreshGrid(TableButtonEditGridView listGrid)
		{
			base.OnRefreshGrid(listGrid);
			if (!isMarkMoney)
				return;
			foreach (System.Windows.Forms.DataGridViewRow gridRow in listGrid.Rows)
			{
				System.Data.DataRowView view = gridRow.DataBoundItem as System.Data.DataRowView;
				if (view != null && view.Row.Table.Columns.Contains("isMoneyAcc") && view.Row["isMoneyAcc"] is bool && (bool)view.Row["isMoneyAcc"])
					gridRow.DefaultCellStyle.Font = new System.Drawing.Font(listGrid.Font, System.Drawing.FontStyle.Bold);
			}
		}

		protected override void InitControl()
		{
			base.InitControl();

			if (!DesignMode)
			{
				ButtonTextID = 520075;
				CaptionID = 520073;
			}

			AddColumn("code", TzLocalization.CreateText(101207, "Code"), true, 50);
			AddColumn("name", TzLocalization.CreateText(101208, "Name"), true, 200);
			AddColumn("currencyCode", TzLocalization.CreateText(101209, "Curr."), true, 50);
			IDColumn = "accountID";
			DefaultColumn = "code";
			SortedColumn = "code";
		}
	}
}
