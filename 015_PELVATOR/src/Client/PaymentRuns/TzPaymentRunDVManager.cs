using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Liste der Zahlungsläufe (Debitoren bzw. Kreditoren): Zahlungen der Art Zahlungslauf, die der Server mit
	/// CMD_PAYMENTS_GET nach den Kriterien der Datenansicht liefert. Die Ableitungen legen die Spalten an.
	/// </summary>
	public abstract class TzPaymentRunDVManager : TzTransactionDVManager
	{
		#region Fields

		protected TzAccountButtonEdit gbe_Account;
		protected TzGridDatePicker gdp_PayDate;
		protected TzGridDatePicker gdp_ValueDate;
		protected TzGridNumberEdit gne_PayAmount;
		protected TzGridNumberEdit gne_InvoicesCount;
		protected TzGridCheckBox gcb_Confirmed;

		#endregion
		#region Construction

		public TzPaymentRunDVManager(UI ui, TzDataViewEnum dvEnum, TzDataViewMode mode) : base(ui, dvEnum, mode, TzDVStateEnum.PaymentRunNotConfirmed, false, true) { }

		public TzPaymentRunDVManager(UI ui, TzDataViewEnum dvEnum, TzDataViewMode mode, TzDVStateEnum initState) : base(ui, dvEnum, mode, initState, false, true) { }

		#endregion
		#region Properties

		protected override string TableDataName
		{
			get { return "Payment"; }
		}

		protected override int StaticViewLocalizationFID { get { return 258502; } }

		/// <summary>Die Buchungsmaske, die einen Zahlungslauf dieser Liste öffnet.</summary>
		public abstract TzTransactionEditorType TransactionEditorType { get; }

		/// <summary>true, wenn die Liste nur die unbestätigten Zahlungsläufe zeigt (Kriterium isConfirmed = false).</summary>
		public abstract bool IsConfirmed { get; }

		#endregion
		#region Life cycle

		protected override void InitControl(bool autoGetDataView)
		{
			base.InitControl(autoGetDataView);
			if (netClient != null)
			{
				netClient.OnSavePaymentRun += OnSaveTransaction;
				netClient.OnDeletePaymentRun += OnDeletePaymentRun;
			}
		}

		protected override void DoneControl()
		{
			if (netClient != null)
			{
				netClient.OnSavePaymentRun -= OnSaveTransaction;
				netClient.OnDeletePaymentRun -= OnDeletePaymentRun;
			}
			base.DoneControl();
		}

		#endregion
		#region Grid

		protected override void InitGrid()
		{
			base.InitGrid();
			Grid.CanAddNewRow = false;
			Grid.ReadOnly = false;

			TzMenuItem miAddNew = new TzMenuItem("New", new EventHandler(grid_New));
			miAddNew.TextID = 47110;
			TzMenuItem miProperties = new TzMenuItem("Open Payment Run", new EventHandler(grid_Properties));
			miProperties.TextID = 47111;
			Grid.AddMenuItem(miProperties, TzContextMenuItemEnabled.Row, null);
			Grid.AddMenuItem(miAddNew, TzContextMenuItemEnabled.Grid, null);
		}

		#endregion
		#region Schema

		protected override void InitSchema()
		{
			base.InitSchema();

			gbe_Account = new TzAccountButtonEdit();
			gbe_Account.Caption = "Accounts";
			gbe_Account.ButtonText = "...";
			gbe_Account.ButtonWidth = 20;
			gbe_Account.FixedButton = true;
		}

		public override void FillSchema(DataSet ds)
		{
			base.FillSchema(ds);
			if (ds.Tables["Account"] != null)
			{
				gbe_Account.ImportFromTable(new TzDataTable(ds.Tables["Account"]));
				gbe_Account.Sort();
			}
		}

		#endregion
		#region Queries

		public override TzQuery GetQuery()
		{
			return new TzQuery(this, TzCommand.CMD_PAYMENTS_GET);
		}

		protected override ArrayList GetGridRows(DataTable dt, ref TzRow foundRow)
		{
			ArrayList newRows = new ArrayList();
			if (dt == null)
				return newRows;

			foreach (DataRow existingRow in dt.Rows)
			{
				TzDataRow payment = new TzDataRow(TzTable.Payment);
				payment.Import(existingRow, false);
				TzRow newRow = Grid.NewRow();
				newRow.Tag = payment;

				foreach (DataColumn column in dt.Columns)
				{
					if (Grid.Columns.Contains(column.ColumnName) && existingRow[column] != DBNull.Value)
						newRow[column.ColumnName].Value = existingRow[column];
				}
				if (dt.Columns.Contains("state") && Grid.Columns.Contains("state"))
				{
					int state = existingRow["state"] == DBNull.Value ? (int)TzPaymentOrderState.NOT_SENT : Convert.ToInt32(existingRow["state"]);
					newRow["state"].Value = TzPaymentOrderHelper.GetOrderState(state);
					newRow["state"].ForeColor = state.GetOrderStateColor();
					if (dt.Columns.Contains("bankMessage") && Grid.Columns.Contains("bankMessage"))
					{
						newRow["bankMessage"].Value = TzPaymentOrderHelper.GetOrderBankMessageText(Convert.ToString(existingRow["bankMessage"]));
						newRow["bankMessage"].ForeColor = state.GetOrderStateColor();
					}
				}

				decimal amount = payment["amount"] == null ? 0 : payment["amount"].DecimalValue;
				newRow["amount"].ForeColor = amount >= 0 ? Color.Blue : Color.Red;
				bool isKCAccount = payment["isKCAccount"] == null || payment["isKCAccount"].BooleanValue;
				newRow["paymentRate"].Visible = !isKCAccount;
				newRow["fcAmount"].Visible = !isKCAccount;

				if (lastTransactionID == payment.Guid)
					foundRow = newRow;

				newRows.Add(newRow);
			}
			return newRows;
		}

		protected override ArrayList GetRowsToRemove()
		{
			ArrayList rowsToRemove = new ArrayList();
			ArrayList previousEntriesList = DataView.GetPreviousEntriesList();
			foreach (TzRow row in Grid.Rows)
			{
				TzDataRow payment = row.Tag as TzDataRow;
				if (payment != null && previousEntriesList.IndexOf(payment.Guid) != -1)
				{
					rowsToRemove.Add(row);
				}
			}
			return rowsToRemove;
		}

		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
		{
			// die Zeilen tragen TzDataRow (nicht TzInfo wie bei RemoveRowsFromInfo): Tabelle Payment mit paymentID
			args.Cancel = TzDataViewManager.RemoveRows(rows, TzCommand.CMD_PAYMENT_RUN_DELETE, this);
			base.DeleteRows(args, rows);
		}

		#endregion
		#region Other public methods

		public override void ShowProperties()
		{
			TzRow row = Grid.SelectedRow;
			if (row != null && row.Tag is TzDataRow)
				GetPaymentRun(((TzDataRow)row.Tag).Guid);
		}

		public void NewPaymentRun()
		{
			netClient.FormTransaction.NewTransaction(TransactionEditorType, TzTransactionType.PaymentRun);
		}

		public void GetPaymentRun(Guid paymentID)
		{
			netClient.FormTransaction.GetTransaction(TransactionEditorType, TzTransactionType.PaymentRun, paymentID);
		}

		#endregion
		#region Events

		private void OnDeletePaymentRun(TzQuery query)
		{
			if (Grid != null && Grid.InvokeRequired)
				Grid.Invoke(new Action<bool>(GetDataView), false);
			else if (Grid != null)
				GetDataView(false);
		}

		private void grid_New(object sender, EventArgs args)
		{
			NewPaymentRun();
		}

		private void grid_Properties(object sender, EventArgs args)
		{
			ShowProperties();
		}

		#endregion
	}

	///<summary>
	///	Liste der Zahlungsläufe der Kreditoren (wie TzReceivablesPaymentRunDVManager, mit der Datenansicht der Kreditoren).
	///</summary>
	public class TzPayablesPaymentRunDVManager : TzPaymentRunDVManager
	{
		public TzPayablesPaymentRunDVManager(UI ui, TzDataViewMode mode) : base(ui, TzDataViewEnum.PayablesPaymentRun, mode) { }

		public TzPayablesPaymentRunDVManager(UI ui, TzDataViewMode mode, TzDVStateEnum initState) : base(ui, TzDataViewEnum.PayablesPaymentRun, mode, initState) { }

		public override TzTransactionEditorType TransactionEditorType { get { return TzTransactionEditorType.CreditorPaymentRun; } }

		public override bool IsConfirmed
		{
			get
			{
				return DataView[TzPayablesPaymentRunDataView.isConfirmed].CriteriaField.SingleValue != null &&
					!(bool)DataView[TzPayablesPaymentRunDataView.isConfirmed].CriteriaField.SingleValue;
			}
		}

		protected override void InitSchema()
		{
			base.InitSchema();

			TzColumn column;
			gdp_PayDate = new TzGridDatePicker();
			gdp_ValueDate = new TzGridDatePicker();
			gne_PayAmount = new TzGridNumberEdit();
			gne_PayAmount.InputType = TzInputType.Money;
			gne_InvoicesCount = new TzGridNumberEdit();
			gne_InvoicesCount.InputType = TzInputType.Int;
			gcb_Confirmed = new TzGridCheckBox();

			column = new TzColumn("paymentNum", "PaymentRun#") { AllowEdit = false, Width = 80, CaptionID = 47300, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzPayablesPaymentRunDataView.paymentNum, column);
			column = new TzColumn("docDate", "Execution Date") { AllowEdit = false, Width = 80, CaptionID = 47301, EditControl = gdp_PayDate };
			Schema.Add(TzPayablesPaymentRunDataView.docDate, column);
			column = new TzColumn("valueDate", "Value Date") { AllowEdit = false, Width = 80, CaptionID = 47308, EditControl = gdp_ValueDate };
			Schema.Add(TzPayablesPaymentRunDataView.valueDate, column);
			column = new TzColumn("accountCode", "Acc.") { AllowEdit = false, Width = 60, CaptionID = 47302, EditControl = gbe_Account, TextAlign = HorizontalAlignment.Center };
			Schema.Add(TzPayablesPaymentRunDataView.accountCode, column);
			column = new TzColumn("amount", "Amount") { AllowEdit = false, Width = 80, CaptionID = 47304, EditControl = gne_PayAmount, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzPayablesPaymentRunDataView.amount, column);
			column = new TzColumn("currencyCode", "Curr.") { AllowEdit = false, Width = 60, CaptionID = 47303 };
			Schema.Add(TzPayablesPaymentRunDataView.currencyCode, column);
			TzGridNumberEdit gne_FAmount = new TzGridNumberEdit();
			gne_FAmount.InputType = TzInputType.Money;
			column = new TzColumn("fcAmount", "F. Amount") { AllowEdit = false, Width = 80, CaptionID = 47306, EditControl = gne_FAmount, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzPayablesPaymentRunDataView.fcAmount, column);
			TzGridNumberEdit gne_Rate = new TzGridNumberEdit();
			gne_Rate.InputType = TzInputType.PaymentRate;
			column = new TzColumn("paymentRate", "Rate") { AllowEdit = false, Width = 60, CaptionID = 47307, EditControl = gne_Rate, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzPayablesPaymentRunDataView.paymentRate, column);
			column = new TzColumn("invoiceCount", "Invoices") { AllowEdit = false, Width = 70, CaptionID = 47305, EditControl = gne_InvoicesCount, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzPayablesPaymentRunDataView.invoiceCount, column);
			column = new TzColumn("isSent", "Sent") { AllowEdit = false, Width = 60, CaptionID = 47352, EditControl = new TzGridCheckBox(), TextAlign = HorizontalAlignment.Center };
			Schema.Add(new TzSchemaItem(TzPayablesPaymentRunDataView.isSent, column, (int)TzStaticObbenixId.TZ_RUN_IS_SENT));
			column = new TzColumn("isConfirmed", "Is Confirmed") { AllowEdit = false, Width = 60, CaptionID = 47350, EditControl = gcb_Confirmed, TextAlign = HorizontalAlignment.Center };
			Schema.Add(new TzSchemaItem(TzPayablesPaymentRunDataView.isConfirmed, column, (int)TzStaticObbenixId.TZ_IS_CONFIRMED));
			column = new TzColumn("userName", "User") { AllowEdit = false, Width = 60, CaptionID = 34620 };
			Schema.Add(new TzSchemaItem(TzPayablesPaymentRunDataView.userName, column));
			column = new TzColumn("modifyDate", "Timestamp") { AllowEdit = false, Width = 70, CaptionID = 34621, EditControl = new TzGridDatePicker() };
			Schema.Add(new TzSchemaItem(TzPayablesPaymentRunDataView.modifyDate, column));
			column = new TzColumn("freePartyNum", "FreeParty#") { AllowEdit = false, Width = 40, CaptionID = 34674, Visible = false, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzPayablesPaymentRunDataView.freePartyNum, column);
			column = new TzColumn("isDeleted", "Is Deleted") { AllowEdit = false, Width = 25, CaptionID = 46583, Visible = false, EditControl = new TzGridCheckBox() };
			Schema.Add(TzPayablesPaymentRunDataView.isDeleted, column);
			column = new TzColumn("sentDate", "Sent Date") { AllowEdit = false, Width = 80, CaptionID = 47359, EditControl = new TzGridDatePicker() };
			Schema.Add(TzPayablesPaymentRunDataView.sentDate, column);
			column = new TzColumn("isInFile", "In File") { AllowEdit = false, Width = 60, CaptionID = 47360, EditControl = new TzGridCheckBox(), TextAlign = HorizontalAlignment.Center };
			Schema.Add(new TzSchemaItem(TzPayablesPaymentRunDataView.isInFile, column));
			column = new TzColumn("text", "Text") { AllowEdit = false, Width = 333, CaptionID = 47368 };
			Schema.Add(new TzSchemaItem(TzPayablesPaymentRunDataView.text, column));
			column = new TzColumn("state", "State") { AllowEdit = false, Width = 60, CaptionID = 47365, AllowFiltering = false };
			Schema.Add(new TzSchemaItem(TzPayablesPaymentRunDataView.latestState, column));
			column = new TzColumn("bankMessage", "Bank Message") { AllowEdit = false, Width = 333, CaptionID = 47371 };
			Schema.Add(new TzSchemaItem(TzPayablesPaymentRunDataView.latestBankMessage, column));
		}
	}

	///<summary>
	///	Liste der ESR-Zahlungen der Debitoren (Zahlungen aus Einzahlungsscheinen, wie Zahlungsläufe mit ihren Rechnungen).
	///</summary>
	public class TzReceivablesESRPaymentDVManager : TzPaymentRunDVManager
	{
		public TzReceivablesESRPaymentDVManager(UI ui, TzDataViewMode mode) : base(ui, TzDataViewEnum.ReceivablesESRPayment, mode) { }

		public TzReceivablesESRPaymentDVManager(UI ui, TzDataViewMode mode, TzDVStateEnum initState) : base(ui, TzDataViewEnum.ReceivablesESRPayment, mode, initState) { }

		public override TzTransactionEditorType TransactionEditorType { get { return TzTransactionEditorType.PaymentESR; } }

		public override bool IsConfirmed
		{
			get
			{
				return DataView[TzReceivablesESRPaymentDataView.isConfirmed].CriteriaField.SingleValue != null &&
					!(bool)DataView[TzReceivablesESRPaymentDataView.isConfirmed].CriteriaField.SingleValue;
			}
		}

		protected override void InitSchema()
		{
			base.InitSchema();

			TzColumn column;
			gdp_PayDate = new TzGridDatePicker();
			gne_PayAmount = new TzGridNumberEdit();
			gne_PayAmount.InputType = TzInputType.Money;
			gne_InvoicesCount = new TzGridNumberEdit();
			gne_InvoicesCount.InputType = TzInputType.Int;
			gcb_Confirmed = new TzGridCheckBox();

			column = new TzColumn("paymentNum", "Payment#") { AllowEdit = false, Width = 80, CaptionID = 47300, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzReceivablesESRPaymentDataView.paymentNum, column);
			column = new TzColumn("docDate", "Date") { AllowEdit = false, Width = 80, CaptionID = 47301, EditControl = gdp_PayDate };
			Schema.Add(TzReceivablesESRPaymentDataView.docDate, column);
			column = new TzColumn("accountCode", "Acc.") { AllowEdit = false, Width = 60, CaptionID = 47302, EditControl = gbe_Account, TextAlign = HorizontalAlignment.Center };
			Schema.Add(TzReceivablesESRPaymentDataView.accountCode, column);
			column = new TzColumn("amount", "Amount") { AllowEdit = false, Width = 80, CaptionID = 47304, EditControl = gne_PayAmount, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzReceivablesESRPaymentDataView.amount, column);
			column = new TzColumn("currencyCode", "Curr.") { AllowEdit = false, Width = 60, CaptionID = 47303 };
			Schema.Add(TzReceivablesESRPaymentDataView.currencyCode, column);
			TzGridNumberEdit gne_FAmount = new TzGridNumberEdit();
			gne_FAmount.InputType = TzInputType.Money;
			column = new TzColumn("fcAmount", "F. Amount") { AllowEdit = false, Width = 80, CaptionID = 47306, EditControl = gne_FAmount, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzReceivablesESRPaymentDataView.fcAmount, column);
			TzGridNumberEdit gne_Rate = new TzGridNumberEdit();
			gne_Rate.InputType = TzInputType.PaymentRate;
			column = new TzColumn("paymentRate", "Rate") { AllowEdit = false, Width = 60, CaptionID = 47307, EditControl = gne_Rate, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzReceivablesESRPaymentDataView.paymentRate, column);
			column = new TzColumn("invoiceCount", "Invoices") { AllowEdit = false, Width = 70, CaptionID = 47305, EditControl = gne_InvoicesCount, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzReceivablesESRPaymentDataView.invoiceCount, column);
			column = new TzColumn("isConfirmed", "Is Confirmed") { AllowEdit = false, Width = 60, CaptionID = 47350, EditControl = gcb_Confirmed, TextAlign = HorizontalAlignment.Center };
			Schema.Add(new TzSchemaItem(TzReceivablesESRPaymentDataView.isConfirmed, column, (int)TzStaticObbenixId.TZ_IS_CONFIRMED));
			column = new TzColumn("text", "Text") { AllowEdit = false, Width = 333, CaptionID = 47368 };
			Schema.Add(new TzSchemaItem(TzReceivablesESRPaymentDataView.text, column));
			column = new TzColumn("userName", "User") { AllowEdit = false, Width = 60, CaptionID = 34620 };
			Schema.Add(new TzSchemaItem(TzReceivablesESRPaymentDataView.userName, column));
			column = new TzColumn("modifyDate", "Timestamp") { AllowEdit = false, Width = 70, CaptionID = 34621, EditControl = new TzGridDatePicker() };
			Schema.Add(new TzSchemaItem(TzReceivablesESRPaymentDataView.modifyDate, column));
			column = new TzColumn("freePartyNum", "FreeParty#") { AllowEdit = false, Width = 40, CaptionID = 34674, Visible = false, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzReceivablesESRPaymentDataView.freePartyNum, column);
			column = new TzColumn("isDeleted", "Is Deleted") { AllowEdit = false, Width = 25, CaptionID = 46583, Visible = false, EditControl = new TzGridCheckBox() };
			Schema.Add(TzReceivablesESRPaymentDataView.isDeleted, column);
		}
	}
}
