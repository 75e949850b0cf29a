/*
 * Manages a grid of currency records. It builds the columns, loads rows from the currency query,
 * and sends each insert, edit, default change or delete to the server as a query, then copies the
 * returned record back into the row. Each grid row keeps its backing record in Tag. FillRow sets
 * it, and NewRow, SaveRow, DefaultRow and OnSelectedRowChanged read it. When a rate grid is passed
 * in, selecting a row asks for that currency's rates and fills the reading pane. The client flag
 * d_automaticPMFInterface turns the code column into a drop-down refreshed after loads, creations
 * and deletions, and makes FillData run ConvertMethod on the loaded table.
 */
using System.Collections.Generic;
using System.Data;
namespace PelvaTor
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using PelriDor;
	using IxtaVik;

	/// <summary>
	/// Its edit controls are created in InitSchema. The two account editors get their lists in
	/// FillSchema, and FillRow searches those lists, so both must run before FillData.
	/// </summary>
	public class TzCurrencyDVManager : TzISODataViewManager
	{
		private TzGridComboBox cmb_Unit;
		private TzGridNumberEdit gne_Rate;
		private TzAccountButtonEdit be_ProfitAccount;
		private TzAccountButtonEdit be_LossAccount;
		private TzGridRadioButton grb_Default;
		private TzGridComboBox cmb_ISOCodes;
		/// <summary>
		/// May be null. OnSelectedRowChanged then returns at once and leaves the pane untouched.
		/// </summary>
		private TzGrid gridCurrencyRate;

		public TzCurrencyDVManager(UI ui, TzDataViewMode mode, TzGrid gridCurrencyRate) 
			: base(ui, TzDataViewEnum.DV_CURRENCY, mode)
		{
			this.gridCurrencyRate = gridCurrencyRate;
			if (gridCurrencyRate != null)
			{
				// Runs after the base constructor so that the pane and the rate grid match the row
				// already selected.
				this.OnSelectedRowChanged(this.Grid.SelectedRow);
			}
		}

		protected override void InitControl(bool autoGetDataView)
		{
			// Set before the base call, so it already exists when later steps such as
			// RefreshCodeCombo and ConvertMethod in FillData use it.
			converter = new TzCurrencyFileConverter();
			base.InitControl(autoGetDataView);
		}

		#region Grid

		protected override void InitGrid()
		{
			base.InitGrid();

			this.Pane.Name = "MD_Currency_ReadingPane";
			this.Pane.Caption = "";

			// The first item shows the five values that OnSelectedRowChanged writes. The second
			// sits to its right at x 228, which is 8 plus the width of 200 plus a gap of 20.
			ReadingItem readingItem1 = new ReadingItem();
			ReadingItem readingItem2 = new ReadingItem();

			readingItem1.Caption = "Selected Data";
			readingItem1.Height = 128;
			readingItem1.Location = new System.Drawing.Point(8, 8);
			readingItem1.Name = "Selected Data";
			readingItem1.SubItems.Add(new PelriDor.ReadingSubItem("isoCode", "ISO-Code"));
			readingItem1.SubItems.Add(new PelriDor.ReadingSubItem("symbol", "Symbol"));
			readingItem1.SubItems.Add(new PelriDor.ReadingSubItem("name", "Name"));
			readingItem1.SubItems.Add(new PelriDor.ReadingSubItem("rate", "Exchange Rate"));
			readingItem1.SubItems.Add(new PelriDor.ReadingSubItem("unit", "Unit"));
			readingItem1.Width = 200;
			readingItem1.WidthCaption = 50;
			readingItem2.Caption = "Client-Currency";
			readingItem2.Height = 108;
			readingItem2.Location = new System.Drawing.Point(228, 8);
			readingItem2.Name = "Client-Currency";
			readingItem2.SubItems.Add(new PelriDor.ReadingSubItem("isoCode", "ISO-Code"));
			readingItem2.SubItems.Add(new PelriDor.ReadingSubItem("symbol", "Symbol"));
			readingItem2.SubItems.Add(new PelriDor.ReadingSubItem("name", "Name"));
			readingItem2.Width = 200;
			readingItem2.WidthCaption = 50;
			this.Pane.Items.Add(readingItem1);
			this.Pane.Items.Add(readingItem2);

			// Both handlers keep the ISO code drop-down in step with the rows. DoneGrid removes
			// them with new delegates, which works because delegates compare equal by target and
			// method.
			this.Grid.AfterRowCreated += new RowEventHandler(this.Grid_AfterRowCreated);
			this.Grid.AfterRowsDeleted += new RowsEventHandler(this.Grid_AfterRowsDeleted);
		}

		protected override void DoneGrid()
		{
			this.Grid.AfterRowCreated -= new RowEventHandler(this.Grid_AfterRowCreated);
			this.Grid.AfterRowsDeleted -= new RowsEventHandler(this.Grid_AfterRowsDeleted);
			base.DoneGrid();
		}

		protected override void InitSchema()
		{
			base.InitSchema();

			this.cmb_Unit = new TzGridComboBox();
			// Dividing by 10 seven times yields 1000, 100, 10, 1, 0.1, 0.01 and 0.001 as decimals.
			// The default of One matches the fourth entry, and FillRow compares stored units
			// against these entries.
			decimal unit = 1000;
			for (int i = 0; i < 7; i++)
			{
				this.cmb_Unit.Items.Add(unit);
				unit /= 10;
			}
			this.cmb_Unit.DefaultValue = Decimal.One;

			this.gne_Rate = new TzGridNumberEdit();
			this.gne_Rate.InputType = TzInputType.Rate;
			this.gne_Rate.DefaultValue = 1;

			//Accounts
			this.be_ProfitAccount = new TzAccountButtonEdit();
			this.be_ProfitAccount.Caption = "Accounts";
			this.be_ProfitAccount.EditStyle = TzButtonEditStyle.WindowsDialog;
			this.be_ProfitAccount.ButtonText = "...";
			this.be_ProfitAccount.ButtonWidth = 20;
			this.be_ProfitAccount.FixedButton = true;

			this.be_LossAccount = new TzAccountButtonEdit();
			this.be_LossAccount.Caption = "Accounts";
			this.be_LossAccount.EditStyle = TzButtonEditStyle.WindowsDialog;
			this.be_LossAccount.ButtonText = "...";
			this.be_LossAccount.ButtonWidth = 20;
			this.be_LossAccount.FixedButton = true;

			this.grb_Default = new TzGridRadioButton();
			TzColumn col;

			//ISO-Code
			col = new TzColumn("code", "Code");
			col.Width = 70;
			col.CaptionID = 6700;
			// Only with the flag set does the code column get a fixed drop-down list. Otherwise
			// the code is free text and cmb_ISOCodes stays null, which RefreshCodeCombo checks.
			if (TzClient.Instance.Client[TzClientFrnFilter.d_automaticPMFInterface].BooleanValue)
			{
				this.cmb_ISOCodes = new TzGridComboBox();
				this.cmb_ISOCodes.DropDownStyle = ComboBoxStyle.DropDownList;
				col.EditControl = this.cmb_ISOCodes;
			}
			this.Schema.Add(TzCurrencyDataView.d_ISOCode, col);

			//Symbol
			col = new TzColumn("symbol", "Symbol");
			col.Width = 70;
			col.CaptionID = 6701;
			this.Schema.Add(TzCurrencyDataView.d_Symbol, col);

			//Name
			col = new TzColumn("name", "Name");
			col.Width = 140;
			col.CaptionID = 6702;
			this.Schema.Add(TzCurrencyDataView.d_Name, col);

			//Unit
			col = new TzColumn("unit", "Unit");
			col.Width = 70;
			col.EditControl = this.cmb_Unit;
			col.CaptionID = 6703;
			this.Schema.Add(TzCurrencyDataView.d_Unit, col);

			//Rate
			col = new TzColumn("rate", "Rate");
			col.Width = 70;
			col.EditControl = this.gne_Rate;
			col.CaptionID = 6704;
			this.Schema.Add(TzCurrencyDataView.d_Rate, col);

			//Profit Account
			col = new TzColumn("profitAccount", "Profit Account");
			col.Width = 70;
			col.EditControl = this.be_ProfitAccount;
			col.CaptionID = 6707;
			this.Schema.Add(TzCurrencyDataView.d_ProfitAccount, col);

			//Loss Account
			col = new TzColumn("lossAccount", "Loss Account");
			col.Width = 70;
			col.EditControl = this.be_LossAccount;
			col.CaptionID = 6708;
			this.Schema.Add(TzCurrencyDataView.d_LossAccount, col);

			//Default
			col = new TzColumn("isDefault", "Default");
			col.Width = 70;
			col.EditControl = this.grb_Default;
			col.CaptionID = 6706;
			// The flag cannot be typed in. Changes to it go through DefaultRow, which updates
			// every row.
			col.AllowEdit = false;
			this.Schema.Add(TzCurrencyDataView.d_Default, col);
		}

		public override void FillSchema(DataSet ds)
		{
			base.FillSchema(ds);
			// Both editors import the same Account table. FillRow maps stored account keys onto
			// the rows of these lists.
			if (this.Grid != null)
			{
				DataTable dt = ds.Tables["Account"];
				this.be_ProfitAccount.ImportFromTable(dt);
				this.be_LossAccount.ImportFromTable(dt);
			}
		}

		#endregion Grid

		#region Query

		public override TzQuery GetQuery()
		{
			return new TzQuery(this, TzCommand.D_RECORD_GET_CURRENCY);
		}

		public override void FillData(DataSet ds)
		{
			base.FillData(ds);

			this.Grid.BeginUpdate();
			this.Grid.ClearRows();

			DataTable dt = ds.Tables["Currency"];

			//get account so they are not get for every row
			this.Grid.RowNew["profitAccount"].Value = this.Grid.Columns["profitAccount"].IEditInfo.DefaultValue;
			this.Grid.RowNew["lossAccount"].Value = this.Grid.Columns["lossAccount"].IEditInfo.DefaultValue;

			// Rows are built first and added in one AddRange call between BeginUpdate and
			// EndUpdate, after the old rows are cleared.
			ArrayList rows = new ArrayList(dt.Rows.Count);
			foreach (DataRow dr in dt.Rows)
			{
				TzDataRow currencyInfo = new TzDataRow(this.Grid.DataView.Table);
				currencyInfo.Import(dr, false);
				TzRow gridRow = this.Grid.NewRow();
				this.FillRow(gridRow, currencyInfo);
				rows.Add(gridRow);
			}
			this.Grid.Rows.AddRange(rows);
			this.Grid.EndUpdate();
			this.Grid.SelectFirstRow();

			// Runs after the rows are in place, because the code list is built from the codes now
			// in the grid.
			this.RefreshCodeCombo();

			//-> Ask user to check identical ISO-Codes in Master Data
			if (TzClient.ClientConfig.AskUserForControlISOCodes)
			{
				bool controlISOCodes = false;
				// The answer is stored on the server. Only when that succeeds is the prompt
				// switched off and the local flag set, so after a failure the question is asked
				// again on the next load.
				if (MessageBox.Show(TzClient.MainForm, TzLocalization.CreateToolTipText(6403,
					"Do you want to automaticaly verify ISO codes in Master Data?"),
					TzLocalization.CreateText(6403, "Control ISO Codes"), MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
				{
					controlISOCodes = true;
				}
				else
				{
					controlISOCodes = false;
				}
				using (TzQuery query = new TzQuery(this, TzCommand.D_SERVER_SET_CLIENT_GEN_CONFIG))
				{
					DataTable ctable = query.DS.Tables.Add("Client");
					ctable.Columns.Add("controlMDISO", typeof(bool));
					DataRow crow = ctable.NewRow();
					crow["controlMDISO"] = controlISOCodes;
					ctable.Rows.Add(crow);
					TzQuery queryResult = TzClient.Manager.ProcessQuery(query);
					if (queryResult.Result == TzCommandError.None)
					{
						TzClient.ClientConfig.AskUserForControlISOCodes = false;
						TzClient.Instance.Client[TzClientFrnFilter.d_automaticPMFInterface].Value = controlISOCodes;
					}
					queryResult.Dispose();

				}
			}
			// The flag is read after a possible update above, so answering yes converts the loaded
			// table right away.
			if (TzClient.Instance.Client[TzClientFrnFilter.d_automaticPMFInterface].BooleanValue)
			{
				ConvertMethod(dt, TzTable.Currency);
			}
		}

		#endregion

		#region Grid

		/// <summary>
		/// Builds a new record from the cells, adds the keys of the chosen accounts and saves it.
		/// On failure the insert is cancelled. On success the Tag becomes the server's record, and
		/// the five text and number fields are copied back to the cells. The base call runs in both
		/// cases.
		/// </summary>
		public override void NewRow(GridEventArgs args, TzRow row)
		{
			TzDataRow currencyInfo = new TzCurrencyDataRow();
			currencyInfo[TzCurrencyFilter.d_ISOCode].Value = row["code"].Value;
			currencyInfo[TzCurrencyFilter.d_SYMBOL].Value = row["symbol"].Value;
			currencyInfo[TzCurrencyFilter.d_NAME].Value = row["name"].Value;
			currencyInfo[TzCurrencyFilter.d_RATE].Value = row["rate"].Value;
			currencyInfo[TzCurrencyFilter.d_UNIT].Value = row["unit"].Value;
			row.Tag = currencyInfo;

			TzDataRow profitAccount = row["profitAccount"].Value as TzDataRow;
			currencyInfo[TzCurrencyFilter.d_ProfitAccountFID].Value = profitAccount.PKey.IntValue;

			TzDataRow lossAccount = row["lossAccount"].Value as TzDataRow;
			currencyInfo[TzCurrencyFilter.d_LossAccountFID].Value = lossAccount.PKey.IntValue;

			TzQuery query = new TzQuery(this, TzCommand.D_RECORD_SAVE_CURRENCY);
			query.DS.Tables.Add(currencyInfo.ExportToDataTable());
			TzQuery queryResult = TzClient.Manager.ProcessQuery(query);
			if (queryResult.Result != TzCommandError.None)
			{
				args.Cancel = true;
			}
			else
			{
				// Currency Info
				TzDataTable dtCurrency = new TzDataTable(TzTable.Currency, queryResult.DS);
				// Expects the reply to hold at least one Currency row and uses the first one.
				currencyInfo = new TzDataRow(dtCurrency.Rows[0], false);
				row.Tag = currencyInfo;

				// get the possible modified properties
				row["code"].Value = currencyInfo[TzCurrencyFilter.d_ISOCode].Value;
				row["symbol"].Value = currencyInfo[TzCurrencyFilter.d_SYMBOL].Value;
				row["name"].Value = currencyInfo[TzCurrencyFilter.d_NAME].Value;
				row["rate"].Value = currencyInfo[TzCurrencyFilter.d_RATE].Value;
				row["unit"].Value = currencyInfo[TzCurrencyFilter.d_UNIT].Value;
			}
			query.Dispose();
			queryResult.Dispose();

			base.NewRow(args, row);
		}

		/// <summary>
		/// Writes the edited cells into the record already held in Tag, using each account record's
		/// ID rather than its PKey as NewRow does. On success FillRow rewrites every cell from the
		/// server's record, including the accounts and the default flag. On failure the edit is
		/// cancelled.
		/// </summary>
		public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
		{
			TzDataRow currencyInfo = row.Tag as TzDataRow;
			currencyInfo[TzCurrencyFilter.d_ISOCode].Value = row["code"].Value;
			currencyInfo[TzCurrencyFilter.d_SYMBOL].Value = row["symbol"].Value;
			currencyInfo[TzCurrencyFilter.d_NAME].Value = row["name"].Value;
			currencyInfo[TzCurrencyFilter.d_RATE].Value = row["rate"].Value;
			currencyInfo[TzCurrencyFilter.d_UNIT].Value = row["unit"].Value;

			TzDataRow profitAccount = row["profitAccount"].Value as TzDataRow;
			currencyInfo[TzCurrencyFilter.d_ProfitAccountFID].Value = profitAccount.ID;

			TzDataRow lossAccount = row["lossAccount"].Value as TzDataRow;
			currencyInfo[TzCurrencyFilter.d_LossAccountFID].Value = lossAccount.ID;

			using (TzQuery query = new TzQuery(this, TzCommand.D_RECORD_SAVE_CURRENCY))
			{
				query.DS.Tables.Add(currencyInfo.ExportToDataTable());
				using (TzQuery queryResult = TzClient.Manager.ProcessQuery(query))
				{
					if (queryResult.Result != TzCommandError.None)
					{
						args.Cancel = true;
					}
					else
					{
						// Currency Info
						TzDataTable dtCurrency = new TzDataTable(TzTable.Currency, queryResult.DS);
						currencyInfo = new TzDataRow(dtCurrency.Rows[0], false);
						this.FillRow(row, currencyInfo);
						row.Tag = currencyInfo;
					}
				}
			}
		}

		/// <summary>
		/// Does nothing, and cancels nothing, when the row is already the default. Otherwise it
		/// sends the flag id, the table number and the row's key to the server. On success it
		/// clears the flag on every other row, in both the record and the cell, and sets it on this
		/// row only.
		/// </summary>
		public override void DefaultRow(GridEventArgs args, TzRow row, string columnName)
		{
			TzDataRow currencyInfo = row.Tag as TzDataRow;
			if (!currencyInfo[TzCurrencyFrnFilter.d_Default].BooleanValue)
			{
				TzQuery query = new TzQuery(this, TzCommand.D_SERVER_SET_DEFAULT);
				DataTable dt = query.DS.Tables.Add("IsDefault");
				dt.Columns.Add("defEnum", typeof(int));
				dt.Columns.Add("defTable", typeof(int));
				dt.Columns.Add("defValue", typeof(int));
				DataRow dr = dt.NewRow();
				dr["defEnum"] = (int)TzCurrencyFrnFilter.d_Default;
				dr["defTable"] = 47;
				dr["defValue"] = currencyInfo.PKey.IntValue;
				dt.Rows.Add(dr);
				TzQuery queryResult = TzClient.Manager.ProcessQuery(query);

				// On failure no row is changed, so the grid still shows the previous default.
				if (queryResult.Result != TzCommandError.None)
				{
					args.Cancel = true;
				}
				else
				{
					foreach (TzRow w in this.Grid.Rows)
					{
						if (w != row)
						{
							TzDataRow info = w.Tag as TzDataRow;
							if (info[TzCurrencyFrnFilter.d_Default].BooleanValue)
							{
								info[TzCurrencyFrnFilter.d_Default].Value = false;
								w[columnName].Value = false;
							}
						}
					}
					row[columnName].Value = true;
					currencyInfo[TzCurrencyFrnFilter.d_Default].Value = true;
				}
				query.Dispose();
				queryResult.Dispose();
			}
		}

		/// <summary>
		/// The value RemoveRows returns becomes the cancel flag that the base handler receives.
		/// </summary>
		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
		{
			args.Cancel = RemoveRows(rows, TzCommand.D_RECORD_REMOVE_CURRENCY, null);
			base.DeleteRows(args, rows);
		}

		#endregion Grid

		protected override void OnSelectedRowChanged(TzRow row)
		{
			if (this.gridCurrencyRate == null)
			{
				return;
			}
			TzDataRow currencyInfo;
			// The new-row and search rows are skipped because their Tag holds no saved record. An
			// empty Currency record fills the pane instead, and the rate grid is disabled and
			// emptied.
			if (row != null && row != this.Grid.RowNew && row != this.Grid.RowSearch)
			{
				currencyInfo = row.Tag as TzDataRow;
				this.gridCurrencyRate.Enabled = true;
				// Only sends the request. This method does not read the reply.
				this.GetCurrencyRates(currencyInfo.PKey.IntValue);
			}
			else
			{
				currencyInfo = new TzDataRow(TzTable.Currency);
				this.gridCurrencyRate.Enabled = false;
				this.gridCurrencyRate.ClearRows();
			}
			this.Pane.Caption = currencyInfo["symbol"].StringTrimValue + " - " + currencyInfo["name"].StringTrimValue;

			this.Pane.Items["Selected Data"].SubItems["isoCode"].Value = currencyInfo["isoCode"].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["symbol"].Value = currencyInfo["symbol"].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["name"].Value = currencyInfo["name"].StringTrimValue;
			// The rate goes through the rate formatter, while the other values are shown as
			// trimmed strings.
			this.Pane.Items["Selected Data"].SubItems["rate"].Value = TzFormat.ConvertRateToString(currencyInfo["rate"].DecimalValue);
			this.Pane.Items["Selected Data"].SubItems["unit"].Value = currencyInfo["unit"].StringTrimValue;
		}

		/// <summary>
		/// Fill grid row with currency data
		/// </summary>
		private void FillRow(TzRow gridRow, TzDataRow currencyInfo)
		{
			gridRow.Tag = currencyInfo;
			// The code can be edited by hand only while the flag is off. With the flag on it comes
			// from the drop-down or from conversion.
			gridRow["code"].Editable = !TzClient.Instance.Client[TzClientFrnFilter.d_automaticPMFInterface].BooleanValue;
			gridRow["code"].Value = currencyInfo[TzCurrencyFilter.d_ISOCode].StringTrimValue; 
			gridRow["symbol"].Value = currencyInfo[TzCurrencyFilter.d_SYMBOL].StringTrimValue;
			gridRow["name"].Value = currencyInfo[TzCurrencyFilter.d_NAME].StringTrimValue;
			gridRow["unit"].Value = currencyInfo[TzCurrencyFilter.d_UNIT].StringTrimValue;
			gridRow["rate"].Value = currencyInfo[TzCurrencyFilter.d_RATE].DecimalValue;
			gridRow["isDefault"].Value = currencyInfo[TzCurrencyFrnFilter.d_Default].BooleanValue;

			//first search account by FID to set profitAccount
			TzDataRow profitAccount = null;
			TzAccountButtonEdit profitAccountCtrl = this.Grid.Columns["profitAccount"].EditControl as TzAccountButtonEdit;
			// A key of -1 selects the editor's default account. Any other key is looked up one by
			// one in the editor's items. For example, key 12 with no item whose key is 12 throws
			// "profitAccountFID: 12 not found".
			if (currencyInfo[TzCurrencyFilter.d_ProfitAccountFID].IntValue != -1)
			{
				foreach (TzRow r in profitAccountCtrl.Items)
				{
					TzDataRow d = r.Tag as TzDataRow;
					if (d.PKey.IntValue == currencyInfo[TzCurrencyFilter.d_ProfitAccountFID].IntValue)
					{
						profitAccount = d;
						break;
					}
				}
				if (profitAccount == null)
				{
					throw new Exception("profitAccountFID: " + currencyInfo[TzCurrencyFilter.d_ProfitAccountFID].IntValue.ToString() + " not found");
				}
			}
			else
			{
				profitAccount = profitAccountCtrl.DefaultValue as TzDataRow;
			}
			gridRow["profitAccount"].Value = profitAccount;

			//first search account by FID to set lossAccount
			TzDataRow lossAccount = null;
			TzAccountButtonEdit lossAccountCtrl = this.Grid.Columns["lossAccount"].EditControl as TzAccountButtonEdit;
			// Same lookup as for the profit account, using the loss editor's items and the loss
			// key.
			if (currencyInfo[TzCurrencyFilter.d_LossAccountFID].IntValue != -1)
			{
				foreach (TzRow r in lossAccountCtrl.Items)
				{
					TzDataRow d = r.Tag as TzDataRow;
					if (d.PKey.IntValue == currencyInfo[TzCurrencyFilter.d_LossAccountFID].IntValue)
					{
						lossAccount = d;
						break;
					}
				}
				if (lossAccount == null)
				{
					throw new Exception("lossAccountFID: " + currencyInfo[TzCurrencyFilter.d_LossAccountFID].IntValue.ToString() + " not found");
				}
			}
			else
			{
				lossAccount = lossAccountCtrl.DefaultValue as TzDataRow;
			}
			gridRow["lossAccount"].Value = lossAccount;

			// Replaces the trimmed unit string set above with the matching decimal entry of the
			// unit list. A stored 100 matches the second entry, while a stored 5 matches none and
			// keeps the string.
			foreach (decimal unit in this.cmb_Unit.Items)
			{
				if (currencyInfo[TzCurrencyFilter.d_UNIT].DecimalValue == unit)
				{
					gridRow["unit"].Value = unit;
					break;
				}
			}
		}

		/// <summary>
		/// Refresh CodeCombo
		/// </summary>
		private void RefreshCodeCombo()
		{
			if (TzClient.Instance.Client[TzClientFrnFilter.d_automaticPMFInterface].BooleanValue)
			{
				// A one-column table holding the trimmed code of every grid row is what the
				// converter receives.
				var dt = new System.Data.DataTable();
				dt.Columns.Add("isoCode", typeof(string));
				foreach (TzRow w in this.Grid.Rows)
				{
					DataRow r = dt.NewRow();
					r["isoCode"] = w["code"].StringTrimValue;
					dt.Rows.Add(r);
				}

				// Also null whenever the flag was off while InitSchema ran.
				if (this.cmb_ISOCodes != null) //can be a grid call
				{
					this.cmb_ISOCodes.Items.Clear();
					// The list is cleared first, so each call replaces the entries instead of
					// adding to them.
					this.cmb_ISOCodes.Items.AddRange(this.converter.GetNewISOCodes(dt).ToArray());
				}
			}
		}

		/// <summary>
		/// Get currency rate
		/// </summary>
		private void GetCurrencyRates(int currencyID)
		{
			TzQuery query;
			query = new TzQuery(this, TzCommand.D_RECORD_GET_CURRENCY_RATE);
			// The request carries a single row with the currency key in currencyFID.
			var dt = query.DS.Tables.Add("CurrencyRate");
			dt.Columns.Add("currencyFID", typeof(int));
			var dr = dt.NewRow();
			dr["currencyFID"] = currencyID;
			dt.Rows.Add(dr);
			TzClient.Manager.Query(query);
			query.Dispose();
		}

		#region grid events

		/// <summary>
		/// Deleting rows changes the set of codes, so the list is rebuilt.
		/// </summary>
		private void Grid_AfterRowsDeleted(TzRow[] rows)
		{
			this.RefreshCodeCombo();
		}

		/// <summary>
		/// Same rebuild after a new row is added.
		/// </summary>
		private void Grid_AfterRowCreated(TzRow row)
		{
			this.RefreshCodeCombo();
		}
		#endregion
	}
}
