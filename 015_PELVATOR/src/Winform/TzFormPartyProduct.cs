#region

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Produkte eines Kreditors (Menü "Edit Products" am Gegenkonto im Parteifenster): je Produktcode das Konto,
	/// das eine Rechnung des Kreditors für dieses Produkt vorschlägt. Liest CMD_PARTY_PARTYPRODUCTS_GET,
	/// speichert jede neue oder geänderte Zeile (CMD_PARTY_PARTYPRODUCT_SAVE) und löscht (CMD_PARTY_PARTYPRODUCT_DELETE).
	/// </summary>
	public class TzFormPartyProduct : TzForm
	{
		#region Fields

		private TzGrid grid_Products;
		private TzGridComboBox gcb_Account;
		private TzButton btn_Close;
		private DataTable m_Accounts;
		private int m_PartyID = -1;

		#endregion

		#region Constructor

		public TzFormPartyProduct()
		{
		}

		#endregion

		#region Init

		protected override void InitForm()
		{
			base.InitForm();

			grid_Products = new TzGrid();
			gcb_Account = new TzGridComboBox();
			btn_Close = new TzButton();

			SuspendLayout();

			gcb_Account.DropDownStyle = ComboBoxStyle.DropDownList;

			TzColumn column = new TzColumn("productCode", "Product");
			column.Width = 160;
			grid_Products.Columns.Add(column, -1);
			column = new TzColumn("account", "Account");
			column.Width = 240;
			column.EditControl = gcb_Account;
			grid_Products.Columns.Add(column, -1);

			grid_Products.Name = "grid_Products";
			grid_Products.CanAddNewRow = true;
			grid_Products.AllowDelete = true;
			grid_Products.Location = new Point(8, 8);
			grid_Products.Size = new Size(424, 250);
			grid_Products.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid_Products.BeforeRowCreated += new RowBeforeEventHandler(grid_Products_BeforeRowCreated);
			grid_Products.BeforeRowEdited += new RowBeforeEditedEventHandler(grid_Products_BeforeRowEdited);
			grid_Products.BeforeRowsDeleted += new RowsBeforeEventHandler(grid_Products_BeforeRowsDeleted);

			btn_Close.Name = "btn_Close";
			btn_Close.Text = "Close";
			btn_Close.DialogResult = DialogResult.OK;
			btn_Close.Location = new Point(352, 266);
			btn_Close.Size = new Size(80, 24);
			btn_Close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			ClientSize = new Size(440, 298);
			Controls.Add(grid_Products);
			Controls.Add(btn_Close);
			AcceptButton = btn_Close;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			Text = TzLocalization.CreateText(520113, "Edit Products");
			ResumeLayout(false);
		}

		#endregion

		#region Data

		/// <summary>
		/// Liest die Produkte der Partei; accounts sind die Konten zur Auswahl (Tabelle Account des Parteifensters),
		/// products schon gelesene Produkte (null: beim Server lesen).
		/// </summary>
		public void FillData(int partyID, DataTable accounts, DataTable products)
		{
			m_PartyID = partyID;
			m_Accounts = accounts;

			gcb_Account.Items.Clear();
			gcb_Account.Items.Add(string.Empty);
			if (accounts != null)
			{
				foreach (DataRow account in accounts.Rows)
					gcb_Account.Items.Add(AccountText(account));
			}

			if (products == null)
			{
				using (TzQuery query = new TzQuery(this, TzCommand.CMD_PARTY_PARTYPRODUCTS_GET))
				{
					DataTable table = query.DS.Tables.Add("PartyProduct");
					table.Columns.Add("partyFID", typeof(int));
					DataRow row = table.NewRow();
					row["partyFID"] = partyID;
					table.Rows.Add(row);
					using (TzQuery result = TzClient.Manager.ProcessQuery(query))
					{
						if (result.Result != TzCommandError.OK)
						{
							TzClient.ShowQueryMessage(result);
							return;
						}
						products = result.DS.Tables["PartyProduct"];
					}
				}
			}

			grid_Products.BeginUpdate();
			grid_Products.ClearRows();
			if (products != null)
			{
				foreach (DataRow product in products.Rows)
				{
					TzDataRow info = new TzDataRow(TzTable.PartyProduct);
					info.Import(product, false);
					TzRow row = grid_Products.NewRow();
					row.Tag = info;
					row["productCode"].Value = info[TzPartyProductFilter.productCode].StringTrimValue;
					row["account"].Value = AccountText(info[TzPartyProductFilter.accountFID].IntValue);
					grid_Products.Rows.Add(row);
				}
			}
			grid_Products.EndUpdate();
		}

		private static string AccountText(DataRow account)
		{
			return (Convert.ToString(account["code"]).Trim() + " " + Convert.ToString(account["name"]).Trim()).Trim();
		}

		private string AccountText(int accountID)
		{
			DataRow account = FindAccount(accountID);
			return account == null ? string.Empty : AccountText(account);
		}

		private DataRow FindAccount(int accountID)
		{
			if (m_Accounts == null || !m_Accounts.Columns.Contains("accountID"))
				return null;
			foreach (DataRow account in m_Accounts.Rows)
			{
				if (!account.IsNull("accountID") && Convert.ToInt32(account["accountID"]) == accountID)
					return account;
			}
			return null;
		}

		private int AccountID(string text)
		{
			if (m_Accounts == null || string.IsNullOrEmpty(text) || !m_Accounts.Columns.Contains("accountID"))
				return -1;
			foreach (DataRow account in m_Accounts.Rows)
			{
				if (AccountText(account) == text)
					return Convert.ToInt32(account["accountID"]);
			}
			return -1;
		}

		/// <summary>Speichert die Zeile mit dem neuen Wert der Spalte; false, wenn der Server ablehnt.</summary>
		private bool SaveRow(TzRow row, string columnName, object value)
		{
			TzDataRow info = row.Tag as TzDataRow ?? new TzDataRow(TzTable.PartyProduct);
			string code = columnName == "productCode" ? Convert.ToString(value) : row["productCode"].StringTrimValue;
			string account = columnName == "account" ? Convert.ToString(value) : row["account"].StringTrimValue;
			if (string.IsNullOrEmpty((code ?? string.Empty).Trim()))
				return columnName != "productCode";
			info[TzPartyProductFilter.partyFID].Value = m_PartyID;
			info[TzPartyProductFilter.productCode].Value = code.Trim();
			info[TzPartyProductFilter.accountFID].Value = AccountID(account);
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_PARTY_PARTYPRODUCT_SAVE))
			{
				query.DS.Tables.Add(info.ExportToDataTable());
				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.OK)
					{
						TzClient.ShowQueryMessage(result);
						return false;
					}
					DataTable saved = result.DS.Tables["PartyProduct"];
					if (saved != null && saved.Rows.Count > 0)
						info.Import(saved.Rows[0], false);
					row.Tag = info;
					return true;
				}
			}
		}

		#endregion

		#region Grid events

		private void grid_Products_BeforeRowCreated(GridEventArgs args, TzRow row)
		{
			args.Cancel = !SaveRow(row, "productCode", row["productCode"].Value);
		}

		private void grid_Products_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
		{
			if (row == grid_Products.RowNew || row.Tag == null)
				return;
			object value = columnName == "account" ? (object)gcb_Account.Text : null;
			if (columnName == "productCode")
				value = row["productCode"].Value;
			args.Cancel = !SaveRow(row, columnName, value);
		}

		private void grid_Products_BeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
		{
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_PARTY_PARTYPRODUCT_DELETE))
			{
				DataTable table = query.DS.Tables.Add("PartyProduct");
				table.Columns.Add("partyProductID", typeof(int));
				foreach (TzRow row in rows)
				{
					TzDataRow info = row.Tag as TzDataRow;
					if (info == null)
						continue;
					DataRow r = table.NewRow();
					r["partyProductID"] = info.ID;
					table.Rows.Add(r);
				}
				if (table.Rows.Count == 0)
					return;
				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.OK)
					{
						TzClient.ShowQueryMessage(result);
						args.Cancel = true;
					}
				}
			}
		}

		#endregion
	}
}
