using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using IxtaVik;
using PelriDor;
using PelvaTor.Controls;

namespace PelvaTor
{
	public class TzPaymentESREditor : TzTransactionEditor
	{
		#region Declarations
		private Panel panel_Payment;
		private TzLabel lbl_Currency;
		private ComboEditBox ce_Currencies;
		private TzCheckBox chb_ShowAll;
		private TzTextBox de_TotalPay;
		private TzLabel lbl_TotalPayAmount;
		private TzLabel lbl_PayAmount;
		private TzTextBox de_PayAmount;

		private TzGridDatePicker picker_Date;
		private TzGridDatePicker picker_Due;
		private TzGridNumberEdit ne_Total;
		private TzGridNumberEdit ne_Open;
		private TzGridNumberEdit ne_Discount;
		private TzGridNumberEdit ne_WriteOff;
		private TzGridNumberEdit ne_ToPay;
		private TzGridNumberEdit ne_Diff;

		TzPaymentInfo PaymentInfo;
		TzCurrencyDataRow InvoiceCurrencyInfo, KeyCurrencyInfo;
		TzLocalizationString loc_InvoiceToPay, loc_TotalToPay, loc_TotalToPayKC;
		List<TzInvoiceDataRow> AllInvoices = new List<TzInvoiceDataRow>();
		List<TzPaymentDetailInfo> PaymentInvoices = new List<TzPaymentDetailInfo>();
		bool toRoundKC;
		string defaultPostingText = String.Empty;
		bool saveAfterPressPrint;
		private string esrFileName = String.Empty;
		Guid guidReportToPrintAfterSave = Guid.Empty;
		bool isFileOpened;
		decimal totalToPay = 0;

		decimal toleranceDiscount = 0;
		decimal toleranceWriteOff = 0;
		private PelriDor.TzTextBox de_TotalPayFC;
		private PelriDor.TzLabel lbl_TotalPayAmountFC;
		private TzGrid dg_ESRInvoice;
		private TzTextBox tb_IBAName;
		private TzButton btn_LoadESR;
		private TzButton btn_ChooseInvoice;
		private TzButton btn_ESRDetail;
		private TzBankAccountButtonEdit be_BankAccount;

		private Panel panel4;

		private TzPaymentInvoiceDetails control_paymentInvoiceDetails;

		// ESR-Zahlungen sind Eingänge von Debitoren (Einzahlungsscheine)
		public TzPersonRole PersonRole { get { return TzPersonRole.DebtorPerson; } }
		public override bool AllreadyStarted { get { return btn_SaveTransaction.Enabled; } }

		public string DefaultPostingText { set { this.defaultPostingText = value; } }

		public decimal ToleranceDiscount { get { return this.toleranceDiscount; } }
		public decimal ToleranceWriteOff { get { return this.toleranceWriteOff; } }

		private bool IsNewTransaction { get { return TransactionInfo["transactionID"].GuidValue == Guid.Empty; } }

		private int KeyCurrencyFID { get { return KeyCurrencyInfo.PKey.IntValue; } }
		
		public override TzTransactionType TransactionType { get { return TzTransactionType.Payment; } }

		#endregion
		#region Constructors
		public TzPaymentESREditor(TzTransactionForm form)
			: base(form)
		{
			toRoundKC = TzClient.Instance.Client[TzClientFilter.isKCSwissRounded].BooleanValue;
			control_paymentInvoiceDetails.PersonRole = this.PersonRole;
		}
		#endregion
		#region Behaviour Implementation

		internal override void FillTransactionBegin()
		{
			base.FillTransactionBegin();

			defaultPostingText = String.Empty;
			dg_ESRInvoice.Rows.Clear();
			be_NumberRange.Items.Clear();
			this.tb_IBAName.Text = "";
			this.tb_DocType.Text = "";
			SaveEnabled = false;
			AllInvoices.Clear();

			ce_Currencies.Items.Clear();

			InvoiceCurrencyInfo.Reset();
			KeyCurrencyInfo.Reset();

			de_TotalPay.DecimalValue = 0;
			de_PayAmount.DecimalValue = 0;
			de_TotalPayFC.DecimalValue = 0;

			edit_Difference.DecimalValue = 0;

			DocumentDateMimimum = TzClient.Instance.FiscalYear.DateFrom;
			DocumentDateMaximum = TzClient.Instance.FiscalYear.DateUntil;
			DocumentDate = TzTransactionForm.LastDate;

			be_BankAccount.Items.Clear();
			be_BankAccount.Enabled = true;

			control_paymentInvoiceDetails.Clear();
		}

		internal override void FillTransaction(DataSet ds)
		{
			base.FillTransaction(ds);

			DataTable dtTransaction = ds.Tables["Transaction"];
			DataTable dtNumRange = ds.Tables["NumRange"];
			DataTable dtUserSettings = ds.Tables["UserSettings"];
			DataTable dtAccount = ds.Tables["Account"];
			DataTable dtCompanySettings = ds.Tables["IsDefault"];
			DataTable dtBankAccount = ds.Tables["BankAccount"];
			DataTable dtPaymentRun = ds.Tables["PaymentRun"];
			DataTable dtDefaultText = ds.Tables["DefaultText"];
			DataTable dtESRDetail = ds.Tables["ESRDetail"];

			TransactionInfo.Import(dtTransaction.Rows[0], false);
			this.lbl_Date.Visible = this.dtp_DocumentDate.Visible = false;
			if (this.PersonRole == TzPersonRole.DebtorPerson)
			{
				control_paymentInvoiceDetails.DefWriteOffAccountFID = Convert.ToInt32(dtCompanySettings.Rows[0]["defDebtorWriteOffAccountFID"]);
				control_paymentInvoiceDetails.DefDiscountAccountFID = Convert.ToInt32(dtCompanySettings.Rows[0]["defDebtorDiscountAccountFID"]);
			}
			else
			{
				control_paymentInvoiceDetails.DefWriteOffAccountFID = Convert.ToInt32(dtCompanySettings.Rows[0]["defCreditorWriteOffAccountFID"]);
				control_paymentInvoiceDetails.DefDiscountAccountFID = Convert.ToInt32(dtCompanySettings.Rows[0]["defCreditorDiscountAccountFID"]);
			}
			int defBankAccountFID = Convert.ToInt32(dtCompanySettings.Rows[0]["defBankAccountFID"]);

			toleranceDiscount = Convert.ToDecimal(dtESRDetail.Rows[0]["discountToleranceAmount"]);
			toleranceWriteOff = Convert.ToDecimal(dtESRDetail.Rows[0]["writeOffToleranceAmount"]);

			KeyCurrencyInfo.PKey.Value = Convert.ToInt32(dtUserSettings.Rows[0]["keyCurrencyID"]);
			KeyCurrencyInfo[TzCurrencyFilter.isoCode].Value = Convert.ToString(dtUserSettings.Rows[0]["keyCurrencyCode"]).Trim();
			KeyCurrencyInfo.InvokeUpdate();
			be_BankAccount.BeginUpdate();
			be_BankAccount.Items.Clear();
			ArrayList rows = new ArrayList();
			TzRow defaultRow = null;
			foreach (DataRow dr in dtBankAccount.Rows)
			{
				TzBankAccountDataRow ba = new TzBankAccountDataRow();
				ba.Import(dr, false);
				TzRow row = be_BankAccount.NewItem(ba);
				rows.Add(row);
				if (defBankAccountFID == ba[TzBankAccountFilter.GuidBankAccountID].IntValue)
				{
					defaultRow = row;
				}
			}
			be_BankAccount.Items.AddRange(rows);
			if (defaultRow != null)
			{
				be_BankAccount.SelectedItem = defaultRow;
			}
			be_BankAccount.EndUpdate();

			control_paymentInvoiceDetails.FillAccounts(dtAccount);

			be_NumberRange.ImportFromTable(dtNumRange);
			foreach(TzRow row in be_NumberRange.Items)
			{
				if((row.Tag as TzDataRow)[TzNumRangeFrnFilter.isDefault].BooleanValue)
				{
					be_NumberRange.SelectedItem = row;
					break;
				}
			}
			string defText = Convert.ToString(dtDefaultText.Rows[0]["text"]).Trim();
			defaultPostingText = defText;
			DocumentDate = TransactionInfo["docDate"].DateTimeValue;

			if(!IsNewTransaction)
			{
				DataTable dtPayment = ds.Tables["Payment"];
				DataTable dtPaymentDetail = ds.Tables["PaymentDetail"];
				DataTable dtInvoice = ds.Tables["Invoice"];

				int numRangeFID = TransactionInfo["numRangeFID"].IntValue;
				foreach(TzRow r in be_NumberRange.Items)
				{
					TzDataRow dr = r.Tag as TzDataRow;
					if(dr["numRangeID"].IntValue == numRangeFID)
					{
						be_NumberRange.SelectedItem = be_NumberRange.FindByTag(dr);
						break;
					}
				}
				if(TransactionInfo["docNum"].IntValue != -1)
					be_NumberRange.EditText = TransactionInfo["docNum"].StringTrimValue;
				else
					be_NumberRange.EditText = "";
			
				defBankAccountFID = Convert.ToInt32(dtPaymentRun.Rows[0]["bankAccountFID"]);
				foreach(TzRow r in be_BankAccount.Items)
				{
					if((r.Tag as TzBankAccountDataRow)[TzBankAccountFilter.GuidBankAccountID].IntValue == defBankAccountFID)
					{
						be_BankAccount.SelectedItem = r;
						break;
					}
				}
				be_BankAccount.Enabled = false;
				PaymentInfo.Import(dtPayment, dtPayment.Rows[0]);
				ProcessInvoices(dtInvoice, dtPaymentDetail);
				this.tb_DocType.Text = TransactionInfo["docType"].StringTrimValue;
				de_TotalPay.DecimalValue = PaymentInfo["amount"].DecimalValue;
				de_TotalPayFC.DecimalValue = PaymentInfo["fcAmount"].DecimalValue;
				de_PayAmount.DecimalValue = PaymentInfo["amount"].DecimalValue;
			}
			DataTable dtReports = ds.Tables["Report"];
			TzPopupButton bt = btn_SaveTransaction;
			bt.Items.Clear();
			foreach(DataRow dr in dtReports.Rows)
			{
				string reportName = Convert.ToString(dr["name"]).Trim();
				Guid guid = new Guid(dr["reportID"].ToString());
				TzMenuItem item = new TzMenuItem(dtReports.Rows.Count == 1 ? TzLocalization.CreateText(113426, "Save and print") : TzLocalization.CreateText(113427, "Save and print {0}", reportName));
				item.Width = bt.Width;
				item.Tag = guid;
				bt.Items.Add(item);
			}
		}

		internal override void SaveTransaction()
		{
			if (!this.saveAfterPressPrint)
			{
				this.guidReportToPrintAfterSave = Guid.Empty;
			}
			this.saveAfterPressPrint = false;

			bool checkDocText = false;
			foreach(TzRow row in dg_ESRInvoice.Rows)
			{
				if(Convert.ToBoolean(row[TzInvoiceGridColumnNames.SELECTED].Value))
				{
					TzPaymentDetailInfo info = row.Tag as TzPaymentDetailInfo;
					string text = info["text"].StringTrimValue;
					if(text == string.Empty)
					{
						checkDocText = true;
					}
					else if(text.Length > 64)
					{
						info["text"].Value = text.Substring(0, 64);
					}
				}
			}

			if (TzClient.ClientConfig.isTransactionTextMandatory & checkDocText)
			{
				MessageBox.Show(TransactionForm, TzLocalization.CreateText(101817, "Can't save transaction with empty posting text"), TzLocalization.CreateText(103315, "Edit Transaction"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if(this.isFileOpened)
			{
				decimal newTotalToPay = 0;
				foreach(TzRow row in dg_ESRInvoice.Rows)
				{
					if(Convert.ToBoolean(row[TzInvoiceGridColumnNames.SELECTED].Value))
					{
						TzPaymentDetailInfo info = row.Tag as TzPaymentDetailInfo;
						newTotalToPay += info["toPay"].DecimalValue;
					}
				}
				if(totalToPay != newTotalToPay)
				{
					if(MessageBox.Show(
						TzLocalization.CreateText(113429, "The Obbenix pay amount does not correspond to the ESR-File pay amount. Do you want to proceed?"),
						TzLocalization.CreateText(520040, "Warning"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button2) == DialogResult.No)
						return;
				}
			}

			TransactionInfo["docType"].Value = this.tb_DocType.Text; 
			TransactionInfo["docNum"].Value = this.be_NumberRange.EditText.Trim();

			TransactionInfo["docDate"].Value = DocumentDate;
			TransactionInfo["transactionTypeFID"].Value = TzTransactionType.Payment;
			// TzTransactionInfo führt kein Feld für die manuelle Prüfung (bManualCheck): der Server prüft die Belegnummer selbst
			
			PaymentInfo["personRoleFID"].Value = TzPersonRole.DebtorPerson;
			PaymentInfo["paymentTransactionTypeFID"].Value = TzPaymentTransactionType.ESR;

			using(TzQuery query = new TzQuery(this, TzCommand.ESRPaymentEditorSave))
			{
				DataTable dtTransaction = TransactionInfo.ExportToFullDataTable();
				query.DS.Tables.Add(dtTransaction);

				DataTable dtPayment = PaymentInfo.CreateDataTable(TzSchema.Tables.PAYMENT);
				dtPayment.Rows.Add(PaymentInfo.Export(dtPayment));
				if (control_paymentInvoiceDetails.IsWriteOffAccountChanged)
				{
					if (!dtPayment.Columns.Contains("writeOffAccountFID"))
					{
						dtPayment.Columns.Add("writeOffAccountFID", typeof(int));
					}
					dtPayment.Rows[0]["writeOffAccountFID"] = control_paymentInvoiceDetails.WriteOffAccountID;
				}
				if (control_paymentInvoiceDetails.IsDiscountAccountChanged)
				{
					if (!dtPayment.Columns.Contains("discountAccountFID"))
					{
						dtPayment.Columns.Add("discountAccountFID", typeof(int));
					}
					dtPayment.Rows[0]["discountAccountFID"] = control_paymentInvoiceDetails.DiscountAccountID;
				}
				query.DS.Tables.Add(dtPayment);

				DataTable dtPaymentDetail = new TzPaymentDetailInfo().CreateDataTable(TzSchema.Tables.PAYMENTDETAIL);
				query.DS.Tables.Add(dtPaymentDetail);
				foreach(TzRow row in dg_ESRInvoice.Rows)
				{
					if(Convert.ToBoolean(row[TzInvoiceGridColumnNames.SELECTED].Value))
					{
						TzPaymentDetailInfo info = row.Tag as TzPaymentDetailInfo;
						if(info["toPay"].DecimalValue != 0)
						{
							TzInvoiceDataRow invoiceInfo = FindInvoice(info);
							DataRow dr = info.Export(dtPaymentDetail);
							dr[TzTransPaymentDetailSchema.FCPAYMENTRATE] = invoiceInfo[TzInvoiceFilter.fcExchangeRate].DecimalValue;
							if (!IsNewTransaction)
							{
								dr[TzTransPaymentDetailSchema.DTPAYMENTDATE] = DocumentDate;
							}
							dtPaymentDetail.Rows.Add(dr);
						}
					}
				}

				DataTable dtPaymentRun = query.DS.Tables.Add(TzSchema.Tables.PAYMENTRUN);
				dtPaymentRun.Columns.Add(TzPaymentRunSchema.GUIDBANKACCOUNTFID, typeof(int)).DefaultValue = -1;
				DataRow drPaymentRun = dtPaymentRun.NewRow();
				if (be_BankAccount.SelectedItem != null)
				{
					TzBankAccountDataRow baInfo = be_BankAccount.SelectedItem.Tag as TzBankAccountDataRow;
					drPaymentRun[TzPaymentRunSchema.GUIDBANKACCOUNTFID] = baInfo[TzBankAccountSchema.GUIDBANKACCOUNTID].IntValue;
				}
				dtPaymentRun.Rows.Add(drPaymentRun);
				OnBeforeSaveTransaction(query);
			}
		}
		public override void OnSaveTransaction(TzQuery query)
		{
			control_paymentInvoiceDetails.OnSave();
			base.OnSaveTransaction(query);

			if (File.Exists(esrFileName))
			{
				string oldFileName = esrFileName + ".bak";
				if(File.Exists(oldFileName))
				{
					TzUtils.DeleteFile(oldFileName);
				}
				File.Move(esrFileName, oldFileName);
			}

			totalToPay = 0;
			isFileOpened = false;
			PrintESR(query);
		}
		public override void SetupFocus()
		{
			dtp_DocumentDate.Focus();
		}
		#endregion
		#region Grid
		TzRow AddGridRow(TzPaymentDetailInfo info, TzInvoiceDataRow manualInvoice)
		{
			TzRow row = dg_ESRInvoice.NewRow();
			PaymentInvoices.Add(info);
			bool newRow = manualInvoice != null;
			if (manualInvoice != null)
			{
				info["payAmount"].Value = manualInvoice[TzInvoiceFrnFilter.balanceFC].DecimalValue;
				manualInvoice[TzInvoiceFrnFilter.selected].Value = newRow;
				if (IsNewTransaction)
				{
					manualInvoice[TzInvoiceFilter.fcExchangeRate].Value = info["paymentRate"].DecimalValue;
				}
			}
			info["toPayKC"].Value = info["toPay"].DecimalValue * info["paymentRate"].DecimalValue;

			row.Tag = info;
			FillRow(row);
			dg_ESRInvoice.Rows.Add(row);
			return row;
		}
		void FillRow(TzRow row)
		{
			TzPaymentDetailInfo info = row.Tag as TzPaymentDetailInfo;
			TzInvoiceDataRow invoiceInfo = FindInvoice(info);

			bool discountProblem = false;
			if (invoiceInfo != null && this.IsNewTransaction)
			{
				bool discountRoutine = false;
				if (invoiceInfo[TzInvoiceFrnFilter.balanceFC].DecimalValue > info["toPay"].DecimalValue)
				{
					if (invoiceInfo.Discount > 0)
					{
						DateTime maxDate = invoiceInfo[TzInvoiceFilter.dtInvoiceDate].DateTimeValue.AddDays(invoiceInfo[TzInvoiceFrnFilter.maxWithinDays].IntValue);
						if (maxDate >= info["paymentDate"].DateTimeValue.AddDays(-control_paymentInvoiceDetails.ToleranceDays))
						{
							discountRoutine = true;
							if (invoiceInfo[TzInvoiceFrnFilter.balanceFC].DecimalValue - info["toPay"].DecimalValue <= invoiceInfo.Discount + this.ToleranceDiscount)
							{
								info["discount"].Value = invoiceInfo[TzInvoiceFrnFilter.balanceFC].DecimalValue - info["toPay"].DecimalValue;
							}
							else
							{
								decimal decDiscount = invoiceInfo[TzInvoiceFrnFilter.balanceFC].DecimalValue - info["toPay"].DecimalValue - (invoiceInfo.Discount + this.ToleranceDiscount);
								if (decDiscount <= ToleranceWriteOff)
								{
									info["discount"].Value = invoiceInfo[TzInvoiceFrnFilter.balanceFC].DecimalValue - info["toPay"].DecimalValue - decDiscount;
									info["writeOff"].Value = decDiscount;
								}
								else
								{
									discountProblem = true;
								}
							}
						}
					}
					if (!discountRoutine)
					{
						decimal decToleranceWriteOff = Math.Min(ToleranceWriteOff, invoiceInfo[TzInvoiceFrnFilter.balanceFC].DecimalValue - info["toPay"].DecimalValue - info["discount"].DecimalValue);
						if (decToleranceWriteOff > 0 && 
							invoiceInfo[TzInvoiceFrnFilter.balanceFC].DecimalValue - info["toPay"].DecimalValue - info["discount"].DecimalValue - decToleranceWriteOff == 0)
						{
							info["writeOff"].Value = decToleranceWriteOff;
						}
						else
						{
							discountProblem = true;
						}
					}
				}
			}
			info["difference"].Value = info["payAmount"].DecimalValue - 
				info["toPay"].DecimalValue - info["writeOff"].DecimalValue - 
				info["discount"].DecimalValue;

			dg_ESRInvoice.BeginUpdate();

			row[TzInvoiceGridColumnNames.INVOICENUM].Value = info["invoiceNum"].IntValue;
			row[TzInvoiceGridColumnNames.PARTYNUM].Value = info["partyNum"].IntValue;
			row[TzInvoiceGridColumnNames.DISCOUNT].Value = info["discount"].DecimalValue;
			row[TzInvoiceGridColumnNames.WRITEOFF].Value = info["writeOff"].DecimalValue;
			row[TzInvoiceGridColumnNames.TOPAY].Value = info["toPay"].DecimalValue;
			row[TzInvoiceGridColumnNames.TEXT].Value = info["text"].StringTrimValue;
			row[TzInvoiceGridColumnNames.DIFFERENCE].Value = info["difference"].DecimalValue;
			row[TzInvoiceGridColumnNames.DIFFERENCE].ForeColor = info["difference"].DecimalValue == 0 ? Color.Black : Color.Red;
			DateTime dtDocDate = info["paymentDate"].DateTimeValue;
			row[TzInvoiceGridColumnNames.DOCUMENTDATE].Value = dtDocDate;
			row[TzInvoiceGridColumnNames.DOCUMENTDATE].ForeColor = 
				TzClient.Instance.FiscalYear.DateFrom > dtDocDate || TzClient.Instance.FiscalYear.DateUntil < dtDocDate ? Color.Red : Color.Empty;
			row[TzInvoiceGridColumnNames.FREEINVOICENUM].Value = info["freeInvoiceNum"].StringTrimValue;
			row[TzInvoiceGridColumnNames.FREEPARTYNUM].Value = info["freePartyNum"].StringTrimValue;
			row[TzInvoiceGridColumnNames.PAYSLIPCODE].Value = info["payslipCode"].StringTrimValue;
			row[TzInvoiceGridColumnNames.CURRENTREMINDER].Value = (invoiceInfo == null ? 0 : invoiceInfo[TzInvoiceFrnFilter.iCurrentReminder].IntValue);

			if (invoiceInfo != null)
			{
				row[TzInvoiceGridColumnNames.SELECTED].Value = invoiceInfo[TzInvoiceFrnFilter.selected].BooleanValue;
				row[TzInvoiceGridColumnNames.INVOICENUM].Value = invoiceInfo[TzInvoiceFilter.iInvoiceNum].IntValue;
				row[TzInvoiceGridColumnNames.OPENFC].Value = invoiceInfo[TzInvoiceFrnFilter.balanceFC].DecimalValue;
				row[TzInvoiceGridColumnNames.TOTALAMOUNT].Value = invoiceInfo[TzInvoiceFilter.fcTotalAmountFC].DecimalValue;
				row[TzInvoiceGridColumnNames.INVOICEDATE].Value = invoiceInfo[TzInvoiceFilter.dtInvoiceDate].DateTimeValue;
				row[TzInvoiceGridColumnNames.DUEDATE].Value = invoiceInfo[TzInvoiceFilter.dtDueDate].DateTimeValue;
				row[TzInvoiceGridColumnNames.PARTYSHORTNAME].Value = invoiceInfo[TzInvoiceFrnFilter.sPartyShortName].StringTrimValue;
				row[TzInvoiceGridColumnNames.PARTYNAME].Value = invoiceInfo[TzInvoiceFrnFilter.sPartyName].StringTrimValue;
			}
			else
			{
				row[TzInvoiceGridColumnNames.SELECTED].Value = false;
			}

			row[TzInvoiceGridColumnNames.SELECTED].Editable = (invoiceInfo != null);

			row[TzInvoiceGridColumnNames.INVOICENUM].Visible = !(info["invoiceNum"].IntValue == -1);
			row[TzInvoiceGridColumnNames.PARTYNUM].Visible = !(info["partyNum"].IntValue == -1);

			row[TzInvoiceGridColumnNames.FREEINVOICENUM].Visible = info["freeInvoiceNum"].StringTrimValue != "-1";
			row[TzInvoiceGridColumnNames.FREEPARTYNUM].Visible = info["freePartyNum"].StringTrimValue != "-1";

			row[TzInvoiceGridColumnNames.INVOICENUM].ForeColor = Color.Black;
			row[TzInvoiceGridColumnNames.PARTYNUM].ForeColor = Color.Black;
			row[TzInvoiceGridColumnNames.TOPAY].ForeColor = discountProblem ? Color.Red : Color.Black;
			row[TzInvoiceGridColumnNames.INVOICEDATE].ForeColor = Color.Black;
			row[TzInvoiceGridColumnNames.DUEDATE].ForeColor = Color.Black;
			row[TzInvoiceGridColumnNames.OPENFC].ForeColor = Color.Black;
			row[TzInvoiceGridColumnNames.TOTALAMOUNT].ForeColor = Color.Black;
			row[TzInvoiceGridColumnNames.TEXT].ForeColor = Color.Black;
			row[TzInvoiceGridColumnNames.FREEINVOICENUM].ForeColor = Color.Black;
			row[TzInvoiceGridColumnNames.FREEPARTYNUM].ForeColor = Color.Black;
			row[TzInvoiceGridColumnNames.PAYSLIPCODE].ForeColor = Color.Black;

			if (info["invoiceFID"].GuidValue == Guid.Empty)
			{
				byte bInvoiceStatus = (byte)info["invoiceStatus"].IntValue;
				if ((bInvoiceStatus & 2) != 0)
				{
					row[TzInvoiceGridColumnNames.INVOICENUM].ForeColor = Color.Red;
				}
				if ((bInvoiceStatus & 1) != 0)
				{
					row[TzInvoiceGridColumnNames.PARTYNUM].ForeColor = Color.Red;
				}
				if ((bInvoiceStatus & 8) != 0)
				{
					row[TzInvoiceGridColumnNames.FREEINVOICENUM].ForeColor = Color.Red;
				}
				if ((bInvoiceStatus & 4) != 0)
				{
					row[TzInvoiceGridColumnNames.FREEPARTYNUM].ForeColor = Color.Red;
				}
				if ((bInvoiceStatus & 16) != 0)
				{
					row[TzInvoiceGridColumnNames.PAYSLIPCODE].ForeColor = Color.Red;
				}
			}
			dg_ESRInvoice.EndUpdate();
		}

		#endregion
		#region Control's Events

		void ProcessInvoices(DataTable dt_Invoice, DataTable dt_PaymentDetail)
		{
			this.AllInvoices.Clear();
			this.PaymentInvoices.Clear();
			dg_ESRInvoice.BeginUpdate();
			dg_ESRInvoice.Rows.Clear();
			TzArrayList alreadyAdded = new TzArrayList();
			this.totalToPay = 0;
			foreach (DataRow dr in dt_PaymentDetail.Rows)
			{
				TzPaymentDetailInfo info = new TzPaymentDetailInfo();
				info.Import(dt_PaymentDetail, dr);
				if (IsNewTransaction)
				{
					info["paymentRate"].Value = InvoiceCurrencyInfo[TzCurrencyFilter.rate].DecimalValue;
				}
				else
				{
					info["paymentDate"].Value = TransactionInfo["docDate"].DateTimeValue;
				}
				alreadyAdded.Add(info);
				this.totalToPay += info["toPay"].DecimalValue;
			}
			foreach (DataRow dr in dt_Invoice.Rows)
			{
				TzInvoiceDataRow invoiceInfo = new TzInvoiceDataRow(dr);
				AllInvoices.Add(invoiceInfo);
				TzPaymentDetailInfo pdInfo = null;
				foreach (TzPaymentDetailInfo info in alreadyAdded)
				{
					if (invoiceInfo[TzInvoiceFilter.GuidInvoiceID].GuidValue == info["invoiceFID"].GuidValue)
					{
						pdInfo = info;
						break;
					}
				}
				if (pdInfo != null)
				{
					AddGridRow(pdInfo, invoiceInfo);
					alreadyAdded.Remove(pdInfo);
				}
			}
			foreach (TzPaymentDetailInfo info in alreadyAdded)
			{
				AddGridRow(info, null);
			}
			List<DateTime> dts = new List<DateTime>();
			foreach (TzRow row in this.dg_ESRInvoice.Rows)
			{
				DateTime t2p = row[TzInvoiceGridColumnNames.DOCUMENTDATE].DateValue;
				dts.Add(t2p);
			}
			bool allTheSameDts = true;
			for (int i = 1; i < dts.Count; i++)
			{
				if (dts[i] != dts[0])
				{
					allTheSameDts = false;
					break;
				}
			}
			if (!allTheSameDts)
			{
				this.dg_ESRInvoice.Sort(TzInvoiceGridColumnNames.DOCUMENTDATE, System.Windows.Forms.SortOrder.Ascending);
			}

			dg_ESRInvoice.EndUpdate();
			
			CalculatePaymentInvoices();
		}
		TzInvoiceDataRow FindInvoice(TzPaymentDetailInfo info)
		{
			Guid guidInvoiceFID = info["invoiceFID"].GuidValue;
			foreach(TzInvoiceDataRow invoiceInfo in AllInvoices)
			{
				if(invoiceInfo[TzInvoiceFilter.GuidInvoiceID].GuidValue == guidInvoiceFID)
				{
					return invoiceInfo;
				}
			}
			return null;
		}
		void FillCalcControls(TzRow row)
		{
			if (row != null && Convert.ToBoolean(row[TzInvoiceGridColumnNames.SELECTED].Value))
			{
				TzPaymentDetailInfo info = row.Tag as TzPaymentDetailInfo;
				TzInvoiceDataRow invoiceInfo = FindInvoice(info);

				control_paymentInvoiceDetails.FillCalcControls(info["text"].StringTrimValue,
						 invoiceInfo[TzInvoiceFilter.fcExchangeRate].DecimalValue,
						 info["toPay"].DecimalValue,
						 info["discount"].DecimalValue,
						 info["writeOff"].DecimalValue,
						 info["difference"].DecimalValue,
						 invoiceInfo[TzInvoiceFrnFilter.balanceFC].DecimalValue, IsNewTransaction);
			}
			else
			{
				control_paymentInvoiceDetails.SetPayControls(false);
			}
		}
		decimal CalcTotalPay(TzPaymentDetailInfo info)
		{
			decimal toPay = FindInvoice(info)[TzInvoiceFrnFilter.balanceFC].DecimalValue - 
				info["discount"].DecimalValue - 
				info["writeOff"].DecimalValue;
			return toPay;
		}
		void CalculatePaymentInvoices()
		{
			decimal tTotalPay = 0;
			decimal tTotalPaymKC = 0;
			decimal difference = 0;
			int bankAccountCurrencyFID = -1;
			if (be_BankAccount.SelectedItem != null)
			{
				bankAccountCurrencyFID = (be_BankAccount.SelectedItem.Tag as TzBankAccountDataRow)[TzBankAccountFrnFilter.currencyFID].IntValue;
			}
			
			foreach (TzRow row in dg_ESRInvoice.Rows)
			{
				bool selected = Convert.ToBoolean(row[TzInvoiceGridColumnNames.SELECTED].Value);
				if (selected)
				{
					TzPaymentDetailInfo info = row.Tag as TzPaymentDetailInfo;
					tTotalPay += info["toPay"].DecimalValue;
					tTotalPaymKC += info["toPayKC"].DecimalValue;
				}
			}
			if (bankAccountCurrencyFID == KeyCurrencyFID)
			{
				de_TotalPay.DecimalValue = tTotalPaymKC;
			}
			else
			{
				de_TotalPay.DecimalValue = tTotalPay;
				de_TotalPayFC.DecimalValue = tTotalPaymKC;
			}
			if (de_PayAmount.DecimalValue > 0)
			{
				difference = de_PayAmount.DecimalValue - de_TotalPay.DecimalValue;
			}
			edit_Difference.DecimalValue = difference;
			CheckSaveEnabled();
		}

		private void Control_paymentInvoiceDetails_OnInvoiceUpdate(TzPaymentInvoiceDetails.TzPaymentInvoicePropertyType propertyType)
		{
			TzRow row = this.dg_ESRInvoice.SelectedRow;
			if (row != null)
			{
				this.AllreadyStarted = true;
				TzPaymentDetailInfo info = row.Tag as TzPaymentDetailInfo;

				switch (propertyType)
				{
					case TzPaymentInvoiceDetails.TzPaymentInvoicePropertyType.ToPay:
						decimal rate = control_paymentInvoiceDetails.Rate;
						decimal toPay = control_paymentInvoiceDetails.ToPay;
						info["toPay"].Value = toPay;
						info["toPayKC"].Value = toPay * rate;
						row[TzInvoiceGridColumnNames.TOPAY].Value = info["toPay"].DecimalValue;
						control_paymentInvoiceDetails.Difference = this.CalcTotalPay(info) - toPay;
						FillRow(this.dg_ESRInvoice.SelectedRow);
						break;
					case TzPaymentInvoiceDetails.TzPaymentInvoicePropertyType.Discount:
						info["discount"].Value = control_paymentInvoiceDetails.Discount;
						row[TzInvoiceGridColumnNames.DISCOUNT].Value = info["discount"].DecimalValue;
						control_paymentInvoiceDetails.Difference = this.CalcTotalPay(info) - control_paymentInvoiceDetails.ToPay;
						break;
					case TzPaymentInvoiceDetails.TzPaymentInvoicePropertyType.WriteOff:
						info["writeOff"].Value = control_paymentInvoiceDetails.WriteOff;
						row[TzInvoiceGridColumnNames.WRITEOFF].Value = info["writeOff"].DecimalValue;
						control_paymentInvoiceDetails.Difference = this.CalcTotalPay(info) - control_paymentInvoiceDetails.ToPay;
						break;
					case TzPaymentInvoiceDetails.TzPaymentInvoicePropertyType.Difference:
						this.dg_ESRInvoice.BeginUpdate();
						info["difference"].Value = control_paymentInvoiceDetails.Difference;
						row[TzInvoiceGridColumnNames.DIFFERENCE].Value = info["difference"].DecimalValue;
						row[TzInvoiceGridColumnNames.DIFFERENCE].ForeColor = info["difference"].DecimalValue == 0 ? Color.Black : Color.Red;
						this.dg_ESRInvoice.EndUpdate();

						decimal maxDif = this.CalcTotalPay(info);
						decimal dif;
						if (maxDif == 0)
						{
							dif = 0;
						}
						else
						{
							dif = Decimal.Round(100 * control_paymentInvoiceDetails.Difference / maxDif, 2);
						}
						control_paymentInvoiceDetails.DifferencePercent =
							(control_paymentInvoiceDetails.Difference == 0 ? String.Empty : dif.ToString() + "%");
						break;
					case TzPaymentInvoiceDetails.TzPaymentInvoicePropertyType.Text:
						info["text"].Value = control_paymentInvoiceDetails.PayText;
						row[TzInvoiceGridColumnNames.TEXT].Value = control_paymentInvoiceDetails.PayText;
						break;
				}
			}
			if(propertyType != TzPaymentInvoiceDetails.TzPaymentInvoicePropertyType.ToPay)
			{
				this.CalculatePaymentInvoices();
			}
		}		
		#endregion
		#region Event handlers
		private void SendESRQuery(string ESRFile)
		{
			if (be_BankAccount.SelectedItem != null)
			{
				int bankAccountID = (be_BankAccount.SelectedItem.Tag as TzBankAccountDataRow)[TzBankAccountFilter.GuidBankAccountID].IntValue;
				using (TzQuery query = new TzQuery(this, TzCommand.ESRLoadPaymentFile))
				{
					DataTable dtTransaction = TransactionInfo.ExportToDataTable();
					TransactionInfo["docDate"].Value = DocumentDate;
					query.DS.Tables.Add(dtTransaction);

					DataTable dtPaymentOrder = query.DS.Tables.Add(TzSchema.Tables.PAYMENTORDER);
					dtPaymentOrder.Columns.Add(TzPaymentOrderSchema.SORDER, typeof(string));
					dtPaymentOrder.Columns.Add(TzPaymentOrderSchema.IBANKACCID, typeof(int));
					DataRow dr = dtPaymentOrder.NewRow();
					dr[TzPaymentOrderSchema.SORDER] = ESRFile;
					dr[TzPaymentOrderSchema.IBANKACCID] = bankAccountID;
					dtPaymentOrder.Rows.Add(dr);

					using (TzQuery result = TzClient.Manager.ProcessQuery(query))
					{
						if (result.Result == TzCommandError.NONE)
						{
							DataTable dt_Invoice = result.DS.Tables[TzSchema.Tables.INVOICE];
							DataTable dt_PaymentDetail = result.DS.Tables[TzSchema.Tables.PAYMENTDETAIL];
							
							this.isFileOpened = true;
							ProcessInvoices(dt_Invoice, dt_PaymentDetail);
						}
					}
				}
			}
		}
		#endregion
		#region Utility
		void CheckSaveEnabled()
		{
			int bankAccountCurrencyFID = -1;
			if (be_BankAccount.SelectedItem != null)
			{
				bankAccountCurrencyFID = (be_BankAccount.SelectedItem.Tag as TzBankAccountDataRow)[TzBankAccountFrnFilter.currencyFID].IntValue;
			}

			if (bankAccountCurrencyFID == -1 || KeyCurrencyFID == -1)
			{
				SaveEnabled = false;
				return;
			}

			int nRowsSelected = 0;
			bool nDocumentDateValid = true;
			foreach (TzRow row in dg_ESRInvoice.Rows)
			{
				bool selected = Convert.ToBoolean(row[TzInvoiceGridColumnNames.SELECTED].Value);
				if (selected)
				{
					if (nDocumentDateValid)
					{
						DateTime docDate = row[TzInvoiceGridColumnNames.DOCUMENTDATE].DateTimeValue;
						nDocumentDateValid = TzClient.Instance.FiscalYear.DateFrom <= docDate && TzClient.Instance.FiscalYear.DateUntil >= docDate;
					}
					++nRowsSelected;
				}
			}

			SaveEnabled = nRowsSelected > 0 && nDocumentDateValid;
		}
		void ChooseInvoice(TzRow row)
		{
			TzPaymentDetailInfo info = row == null ? new TzPaymentDetailInfo() : row.Tag as TzPaymentDetailInfo;

			using (TzFormChooseInvoice frm = new TzFormChooseInvoice(
				InvoiceCurrencyInfo.ID, info["invoiceFID"].GuidValue,
				row == null ? -1 : info["partyNum"].IntValue, 
				info["toPay"].DecimalValue,
				this.PersonRole,
				ChooseInvoiceMode.ESRPayments))
			{
				frm.Owner = TransactionForm;
				if (frm.ShowDialog() == DialogResult.OK)
				{
					this.Focus();
					TzInvoiceDataRow invoiceInfo = frm.InvoiceInfo;
					if (invoiceInfo != null)
					{
						info["invoiceFID"].Value = invoiceInfo[TzInvoiceFilter.GuidInvoiceID].GuidValue;
						TzInvoiceDataRow mergedInvoice = FindInvoice(info);
						if (mergedInvoice == null)
						{
							mergedInvoice = new TzInvoiceDataRow();
							AllInvoices.Add(mergedInvoice);
						}
						invoiceInfo.CopyTo(mergedInvoice);
						bool selected = row != null ? row[TzInvoiceGridColumnNames.SELECTED].BoolValue : false;
						mergedInvoice[TzInvoiceFrnFilter.selected].Value = Convert.ToBoolean(selected);
						if (Convert.ToBoolean(selected))
						{
							info["text"].Value = ParseDefaultText(mergedInvoice);
						}
						else
						{
							info["text"].Value = string.Empty;
						}
						if (row == null)
						{
							info.IsGeneratedEmpty = true;
							foreach (TzRow r in dg_ESRInvoice.Rows)
							{
								info["paymentDate"].Value = r[TzInvoiceGridColumnNames.DOCUMENTDATE].DateValue;
								break;
							}
							info["paymentRate"].Value = mergedInvoice[TzInvoiceFilter.fcExchangeRate].DecimalValue;
							info["toPay"].Value = mergedInvoice[TzInvoiceFrnFilter.balanceFC].DecimalValue;
						}
						info["partyNum"].Value = mergedInvoice[TzInvoiceFrnFilter.partyNum].IntValue;
						info["invoiceNum"].Value = mergedInvoice[TzInvoiceFilter.iInvoiceNum].IntValue;
						info["text"].Value = info["text"].StringTrimValue;
						info["payAmount"].Value = mergedInvoice[TzInvoiceFrnFilter.balanceFC].DecimalValue;
						info["toPayKC"].Value = info["toPay"].DecimalValue * mergedInvoice[TzInvoiceFilter.fcExchangeRate].DecimalValue;
						info["difference"].Value = info["payAmount"].DecimalValue - 
							info["toPay"].DecimalValue - info["writeOff"].DecimalValue - 
							info["discount"].DecimalValue;
						info["freeInvoiceNum"].Value = mergedInvoice[TzInvoiceFilter.sFreeInvoiceNum].StringTrimValue;
						info["freePartyNum"].Value = mergedInvoice[TzInvoiceFrnFilter.freePartyNum].StringTrimValue;
						info["payslipCode"].Value = mergedInvoice[TzInvoiceFilter.sPayslipCode].StringTrimValue;

						if (row == null)
						{
							row = AddGridRow(info, null);
							row[TzInvoiceGridColumnNames.CURRENTREMINDER].Value = mergedInvoice[TzInvoiceFrnFilter.iCurrentReminder].IntValue;
						}
						else
						{
							row[TzInvoiceGridColumnNames.OPENFC].Value = mergedInvoice[TzInvoiceFrnFilter.balanceFC].DecimalValue;
							FillRow(row);
						}
						FillCalcControls(row);
						CalculatePaymentInvoices();
					}
				}
			}
		}
		void CheckCurrencies()
		{
			string strKeyCurrencyCode = KeyCurrencyInfo[TzCurrencyFilter.isoCode].StringTrimValue;
			string strInvoiceCurrencyCode = InvoiceCurrencyInfo[TzCurrencyFilter.isoCode].StringTrimValue;
			
			lbl_TotalPayAmountFC.Text = loc_TotalToPayKC.Text + " " + strKeyCurrencyCode;
			lbl_TotalPayAmount.Text = loc_TotalToPay.Text + " " + strInvoiceCurrencyCode;
			control_paymentInvoiceDetails.LabelInvoiceCurrency = loc_InvoiceToPay.Text + " " + strInvoiceCurrencyCode;
		}
		string ParseDefaultText(TzDataRow drInvoice)
		{
			return TzJokerManager.GetString(defaultPostingText, typeof(TzESRJokers), drInvoice);
		}
		void PrintESR(TzQuery query)
		{
			//Print here
			if (guidReportToPrintAfterSave == Guid.Empty)
			{
				return;
			}

			DataTable paymentTable = query.DS.Tables[TzSchema.Tables.PAYMENT];
			if (paymentTable == null || paymentTable.Rows.Count == 0)
			{
				return;
			}

			TzReportType reportType = TzReportType.RECEIVABLES_ESR_JOURNAL;
			DataTable repFilter = new DataTable("ReportFilter");
			repFilter.Columns.Add(TzTransPaymentSchema.PAYMENTFID, typeof(Guid));
			foreach (DataRow dr in paymentTable.Rows)
			{
				DataRow repFilterRow = repFilter.NewRow();
				repFilterRow[0] = dr[TzTransPaymentSchema.PAYMENTID];
				repFilter.Rows.Add(repFilterRow);
			}
			TzClient.ReportManager.PrintReport(guidReportToPrintAfterSave, -1, repFilter, null,
				false, null, null, false, false, reportType, TzReportPrintFromSource.EsrEditor);

			this.guidReportToPrintAfterSave = Guid.Empty;
		}
		#endregion
		#region Initialization
		protected override void InitEditor()
		{
			base.InitEditor();
			InitializeComponent();

			defWidth = this.Width;
			defHeight = this.Height;

			dg_ESRInvoice.BeginUpdate();

			TzGridCheckBox selected = new TzGridCheckBox();
			selected.Value = false;
			TzColumn column = new TzColumn(TzInvoiceGridColumnNames.SELECTED, "");
			column.Width = 30; 
			column.AllowEdit = true; 
			column.EditControl = selected;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.DOCUMENTDATE, "Payment Date"); 
			column.Width = 70;
			picker_Due = new TzGridDatePicker();
			column.AllowEdit = true;
			column.EditControl = picker_Due;
			dg_ESRInvoice.Columns.Add(column);

			TzGridNumberEdit textEditInt = new TzGridNumberEdit();
			textEditInt.InputType = TzInputType.INTEGER;
			column = new TzColumn(TzInvoiceGridColumnNames.PARTYNUM, "Party.#"); 
			column.Width = 40; 
			column.TextAlign = HorizontalAlignment.Right;
			column.AllowEdit = false;
			column.EditControl = textEditInt;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.FREEPARTYNUM, "Free Party.#"); 
			column.TextAlign = HorizontalAlignment.Right;
			column.AllowEdit = false; 
			column.Visible = false;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.PARTYSHORTNAME, "Short name"); 
			column.AllowEdit = false; column.Width = 60; column.Visible = false;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.PARTYNAME, "Party name"); 
			column.AllowEdit = false; column.Width = 120; column.Visible = false;
			dg_ESRInvoice.Columns.Add(column);
						
			TzGridNumberEdit invoiceNumberTextEdit = new TzGridNumberEdit();
			invoiceNumberTextEdit.InputType = TzInputType.INTEGER;

			column = new TzColumn(TzInvoiceGridColumnNames.INVOICENUM, "Inv.#"); 
			column.Width = 50; 
			column.AllowEdit = false; 
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = invoiceNumberTextEdit;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.FREEINVOICENUM, "Free Inv.#"); 
			column.AllowEdit = false; column.Width = 50; column.Visible = false;
			column.TextAlign = HorizontalAlignment.Right;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.INVOICEDATE, "Date"); 
			column.Width = 65; 
			picker_Date = new TzGridDatePicker();
			column.AllowEdit = false;
			column.EditControl = picker_Date;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.DUEDATE, "Due Date"); 
			column.Width = 65; 
			picker_Due = new TzGridDatePicker();
			column.AllowEdit = false;
			column.EditControl = picker_Due;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.TEXT, "Text"); 
			column.Width = 100; 
			column.AllowEdit = false;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.TOTALAMOUNT, "Total");
			column.Width = 75;

			ne_Total = new TzGridNumberEdit();
			ne_Total.Value = 0;
			ne_Total.InputType = TzInputType.MONEYBC;
			ne_Total.TextAlign = HorizontalAlignment.Right;

			column.AllowEdit = false; 
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = ne_Total;
			column.Visible = false;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.OPENFC, "Open");
			column.Width = 75;

			ne_Open = new TzGridNumberEdit();
			ne_Open.Value = 0;
			ne_Open.InputType = TzInputType.MONEYBC;
			ne_Open.TextAlign = HorizontalAlignment.Right;

			column.AllowEdit = false; 
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = ne_Open;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.DISCOUNT, "Discount");
			column.Width = 75; 

			ne_Discount = new TzGridNumberEdit();
			ne_Discount.InputType = TzInputType.MONEYBC;
			ne_Discount.TextAlign = HorizontalAlignment.Right;
			ne_Discount.Value = 0;

			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = ne_Discount;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.WRITEOFF, "Write Off");
			column.Width = 75;

			ne_WriteOff = new TzGridNumberEdit();
			ne_WriteOff.InputType = TzInputType.MONEYBC;
			ne_WriteOff.TextAlign = HorizontalAlignment.Right;
			ne_WriteOff.Value = 0;

			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = ne_WriteOff;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.DIFFERENCE, "Diff.");
			column.Width = 75;

			ne_Diff = new TzGridNumberEdit();
			ne_Diff.InputType = TzInputType.MONEYBC;
			ne_Diff.TextAlign = HorizontalAlignment.Right;
			ne_Diff.Value = 0;

			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = ne_Diff;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.TOPAY, "To Pay");
			column.Width = 75; 

			ne_ToPay = new TzGridNumberEdit();
			ne_ToPay.InputType = TzInputType.MONEYBC;
			ne_ToPay.TextAlign = HorizontalAlignment.Right;
			ne_ToPay.Value = 0;

			column.AllowEdit = false; 
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = ne_ToPay;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.PAYSLIPCODE, "payslipCode"); 
			column.Width = 100; 
			column.AllowEdit = false;
			column.Visible = false;
			dg_ESRInvoice.Columns.Add(column);

			column = new TzColumn(TzInvoiceGridColumnNames.CURRENTREMINDER, "Reminder Level"); 
			column.Width = 40; 
			column.AllowEdit = false;
			column.Visible = false;
			TzGridNumberEdit reminderControl = new TzGridNumberEdit();
			reminderControl.InputType = TzInputType.INTEGER;
			reminderControl.TextAlign = HorizontalAlignment.Right;
			reminderControl.Value = 0;
			column.EditControl = reminderControl;
			dg_ESRInvoice.Columns.Add(column);

			dg_ESRInvoice.LoadConfig(false);
			dg_ESRInvoice.EndUpdate();

			dg_ESRInvoice.AllowDelete = true;
			dg_ESRInvoice.ConfirmDelete = true;
			dg_ESRInvoice.BeforeRowsDeleted += new RowsBeforeEventHandler(dg_ESRInvoice_BeforeRowsDeleted);
			dg_ESRInvoice.BeforeRowEdited += new RowBeforeEditedEventHandler(dg_ESRInvoice_BeforeRowEdited);

			TzMenuItem mi = new TzMenuItem("Add invoice", new EventHandler(menuItem_AddInvoice_Clicked));
			mi.TextID = 113428;
			dg_ESRInvoice.AddMenuItemToBottom(mi, TzContextMenuItemEnabled.Always, false);

			be_BankAccount.SelectedItemChanged += new EventHandler(be_BankAccount_SelectedItemChanged);

			PaymentInfo = new TzPaymentInfo();
			KeyCurrencyInfo = new TzCurrencyDataRow();
			InvoiceCurrencyInfo = new TzCurrencyDataRow();

			this.be_NumberRange.AutoComplete = false;

			loc_InvoiceToPay = new TzLocalizationString(113409, "To Pay");
			loc_InvoiceToPay.TextChanged += new EventHandler(loc_InvoiceToPay_TextChanged);
			loc_TotalToPay = new TzLocalizationString(113402, "Total Pay Amoumt");
			loc_TotalToPay.TextChanged+=new EventHandler(loc_InvoiceToPay_TextChanged);
			loc_TotalToPayKC = new TzLocalizationString(113404, "Total Pay Amoumt");
			loc_TotalToPayKC.TextChanged+=new EventHandler(loc_InvoiceToPay_TextChanged);

			dg_ESRInvoice.SelectedIndexChanged +=new RowEventHandler(dg_Invoice_SelectedIndexChanged);
			be_NumberRange.SelectedItemChanged +=new EventHandler(be_NumberRange_SelectedItemChanged);
			de_PayAmount.TextChanged +=new EventHandler(de_PayAmount_TextChanged);
			control_paymentInvoiceDetails.OnInvoiceUpdate += new TzPaymentInvoiceDetails.InvoiceUpdateHandler(Control_paymentInvoiceDetails_OnInvoiceUpdate);
			this.dg_ESRInvoice.AfterRowEdited += new RowAfterEditedEventHandler(dg_Invoice_AfterRowEdited);
			this.btn_SaveTransaction.ItemClicked += new TzPopupAlwaysButton.ItemClickedEventHandler(btn_Print_ItemClicked);

			if (TzClient.Instance != null)
			{
				this.esrFileName = TzClient.Instance.LocalConfig.ESRFileName;
			}
		}
		protected override void InitToolbar()
		{
			base.InitToolbar();
			if (this.TransactionForm != null && this.TransactionForm.BarLeft != null)
			{
				this.TransactionForm.TextMandatoryOptionsVisible = true;
				this.TransactionForm.AutoTextOptionsVisible = false;
			}
		}

		protected override void DoneEditor()
		{
			if (TzClient.Instance != null)
			{
				TzClient.Instance.LocalConfig.ESRFileName = this.esrFileName;
			}

			dg_ESRInvoice.SaveConfig(false);

			dg_ESRInvoice.SelectedIndexChanged -= new RowEventHandler(dg_Invoice_SelectedIndexChanged);
			dg_ESRInvoice.BeforeRowsDeleted -= new RowsBeforeEventHandler(dg_ESRInvoice_BeforeRowsDeleted);
			dg_ESRInvoice.BeforeRowEdited -= new RowBeforeEditedEventHandler(dg_ESRInvoice_BeforeRowEdited);

			be_NumberRange.SelectedItemChanged -= new EventHandler(be_NumberRange_SelectedItemChanged);
			de_PayAmount.TextChanged -= new EventHandler(de_PayAmount_TextChanged);
			control_paymentInvoiceDetails.OnInvoiceUpdate -= new TzPaymentInvoiceDetails.InvoiceUpdateHandler(Control_paymentInvoiceDetails_OnInvoiceUpdate);
			this.dg_ESRInvoice.AfterRowEdited -= new RowAfterEditedEventHandler(dg_Invoice_AfterRowEdited);
			this.btn_SaveTransaction.ItemClicked -= new TzPopupAlwaysButton.ItemClickedEventHandler(btn_Print_ItemClicked);
			
			if (this.loc_InvoiceToPay != null)
			{
				this.loc_InvoiceToPay.TextChanged -= new EventHandler(loc_InvoiceToPay_TextChanged);
				this.loc_InvoiceToPay.Dispose();
				this.loc_InvoiceToPay = null;
			}
			if (this.loc_TotalToPay != null)
			{
				this.loc_TotalToPay.TextChanged -= new EventHandler(loc_InvoiceToPay_TextChanged);
				this.loc_TotalToPay.Dispose();
				this.loc_TotalToPay = null;
			}
			if (this.loc_TotalToPayKC != null)
			{
				this.loc_TotalToPayKC.TextChanged -= new EventHandler(loc_InvoiceToPay_TextChanged);
				this.loc_TotalToPayKC.Dispose();
				this.loc_TotalToPayKC = null;
			}

			this.PaymentInfo = null;
			if (this.KeyCurrencyInfo != null)
			{
				this.KeyCurrencyInfo = null;
			}
			if (this.InvoiceCurrencyInfo != null)
			{
				this.InvoiceCurrencyInfo = null;
			}
			this.AllInvoices.Clear();
			base.DoneEditor();
		}

		protected override void Localization()
		{
			base.Localization();
			be_NumberRange.CaptionID = 101003;
			be_NumberRange.ButtonTextID = 101002;
			be_NumberRange.Columns["currNum"].CaptionID = 101004;
			be_NumberRange.Columns["name"].CaptionID = 101005;

			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.INVOICENUM].CaptionID = 111423;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.PARTYNUM].CaptionID = 111421;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.TEXT].CaptionID = 111434;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.INVOICEDATE].CaptionID = 111424;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.DUEDATE].CaptionID = 111425;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.TOTALAMOUNT].CaptionID = 111426;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.OPENFC].CaptionID = 111427;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.DISCOUNT].CaptionID = 111428;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.WRITEOFF].CaptionID = 111437;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.TOPAY].CaptionID = 111429;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.DIFFERENCE].CaptionID = 111439;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.DOCUMENTDATE].CaptionID = 47353;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.PARTYSHORTNAME].CaptionID = 113425;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.PARTYNAME].CaptionID = 46579;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.FREEINVOICENUM].CaptionID = 111441;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.FREEPARTYNUM].CaptionID = 111442;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.PAYSLIPCODE].CaptionID = 111443;
			dg_ESRInvoice.Columns[TzInvoiceGridColumnNames.CURRENTREMINDER].CaptionID = 46577;
			
			be_BankAccount.CaptionID = 111001;
			be_BankAccount.ButtonTextID = 111000;
			
			lbl_Currency.TextID = 113400;
			lbl_PayAmount.TextID = 113403;
			
			btn_LoadESR.TextID = 113416;
			btn_ChooseInvoice.TextID = 113417;
			btn_ESRDetail.TextID = 113418;

			control_paymentInvoiceDetails.Localization();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}
		#endregion
		#region Events
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch(keyData)
			{
				case Keys.Multiply:
					ProcessTabKey(true);
					return true;
				case Keys.Divide:
					ProcessTabKey(false);
					return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		void be_NumberRange_SelectedItemChanged(object sender, EventArgs e)
		{
			if(be_NumberRange.SelectedItem != null)
			{
				TzDataRow drCurrent = be_NumberRange.SelectedItem.Tag as TzDataRow;

				TransactionInfo[TzTransactionFrnFilter.GuidNumRangeFID].Value = drCurrent.ID;
			}
		}
		void de_PayAmount_TextChanged(object sender, EventArgs e)
		{
			this.AllreadyStarted = true;
			this.CalculatePaymentInvoices();
		}
		void dg_Invoice_SelectedIndexChanged(TzRow row)
		{
			if (row != null)
			{
				this.FillCalcControls(row);

				TzPaymentDetailInfo drCurrent = row.Tag as TzPaymentDetailInfo;

				btn_ChooseInvoice.Enabled = PaymentInvoices.Contains(drCurrent);
			}
			else
				btn_ChooseInvoice.Enabled = false;
		}
		void dg_Invoice_MouseDoubleClicked(object sender, EventArgs e)
		{
			if(dg_ESRInvoice.SelectedRow != null && btn_ChooseInvoice.Enabled)
			{
				this.ChooseInvoice(dg_ESRInvoice.SelectedRow);
			}
		}
		void dg_Invoice_AfterRowEdited(TzRow row, string columnName)
		{
			if(columnName == TzInvoiceGridColumnNames.SELECTED)
			{
				TzPaymentDetailInfo info = row.Tag as TzPaymentDetailInfo;
				TzInvoiceDataRow invoiceInfo = this.FindInvoice(info);

				invoiceInfo[TzInvoiceFrnFilter.selected].Value = Convert.ToDecimal(row[TzInvoiceGridColumnNames.SELECTED].Value);

				if (invoiceInfo[TzInvoiceFrnFilter.selected].BooleanValue)
				{
					decimal toPay = CalcTotalPay(info);
					if (info["toPay"].DecimalValue == 0)
					{
						info["toPay"].Value = toPay;
						info["toPayKC"].Value = toPay * info["paymentRate"].DecimalValue;
						info["difference"].Value = info["payAmount"].DecimalValue -
							info["toPay"].DecimalValue - info["writeOff"].DecimalValue -
							info["discount"].DecimalValue;
					}
					if (info["text"].StringTrimValue == string.Empty)
					{
						info["text"].Value = this.ParseDefaultText(invoiceInfo);
					}
				}
				else
				{
					info["toPay"].Value = 0;
					info["toPayKC"].Value = 0;
					info["text"].Value = string.Empty;
				}
				row[TzInvoiceGridColumnNames.TEXT].Value = info["text"].Value;
				row[TzInvoiceGridColumnNames.TOPAY].Value = info["toPay"].DecimalValue;
				this.FillCalcControls(row);
				this.CalculatePaymentInvoices();
			}
			else if(columnName == TzInvoiceGridColumnNames.DOCUMENTDATE)
			{
				((TzPaymentDetailInfo)row.Tag)["paymentDate"].Value = row[TzInvoiceGridColumnNames.DOCUMENTDATE].DateValue;
			}
		}
		void be_BankAccount_SelectedItemChanged(object sender, EventArgs e)
		{
			this.AllreadyStarted = true;
			int bankAccountCurrencyFID = -1;
			if (be_BankAccount.SelectedItem != null)
			{
				TzBankAccountDataRow drBankAccount = be_BankAccount.SelectedItem.Tag as TzBankAccountDataRow;
				bankAccountCurrencyFID = drBankAccount[TzBankAccountFrnFilter.currencyFID].IntValue;
				this.tb_IBAName.Text = drBankAccount[TzBankAccountFilter.sName].StringTrimValue;
			}
			else
			{
				this.tb_IBAName.Text = "";
			}
			btn_LoadESR.Enabled = bankAccountCurrencyFID != -1 && IsNewTransaction;
			if (bankAccountCurrencyFID != InvoiceCurrencyInfo.PKey.IntValue)
			{
				ce_Currencies.Items.Clear();
				if (be_BankAccount.SelectedItem != null)
				{
					TzBankAccountDataRow drBankAccount = be_BankAccount.SelectedItem.Tag as TzBankAccountDataRow;
					InvoiceCurrencyInfo[TzCurrencyFilter.currencyID].Value = drBankAccount[TzBankAccountFrnFilter.currencyFID].IntValue;
					InvoiceCurrencyInfo[TzCurrencyFilter.isoCode].Value = drBankAccount[TzBankAccountFrnFilter.currencyCode].StringTrimValue;
					InvoiceCurrencyInfo[TzCurrencyFilter.rate].Value = drBankAccount[TzBankAccountFrnFilter.currencyRate].DecimalValue;
				}
				if (bankAccountCurrencyFID != -1)
				{
					ce_Currencies.Items.Add(this.InvoiceCurrencyInfo);
				}
				if (this.AllInvoices.Count > 0)
				{
					this.AllInvoices.Clear();
					this.dg_ESRInvoice.ClearRows();
					this.control_paymentInvoiceDetails.SetPayControls(false);
				}
			}
			CheckSaveEnabled();
			CalculatePaymentInvoices();
			bool showTotalInForeignCurrency = false;
			if (KeyCurrencyFID != bankAccountCurrencyFID)
			{
				showTotalInForeignCurrency = true;
			}
			lbl_TotalPayAmountFC.Visible = de_TotalPayFC.Visible = showTotalInForeignCurrency;

			CheckCurrencies();
		}
		private void btn_LoadESR_Click(object sender, System.EventArgs e)
		{
			using(OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = TzLocalization.CreateText(113424, "ESR files |*.v11|ESR bak files |*.v11.bak|All files (*.*)|*.*");
				try
				{
					string path = Path.GetDirectoryName(esrFileName);
					if(Directory.Exists(path))
					{
						dlg.InitialDirectory = path;
					}
					if(File.Exists(esrFileName))
					{
						dlg.FileName = esrFileName;
					}
				}
				catch(Exception) {}
				if(dlg.ShowDialog(TransactionForm) == DialogResult.OK)
				{
					this.esrFileName = dlg.FileName;
					string esrContent = String.Empty;
					StreamReader sr = null;
					try
					{
						sr = File.OpenText(esrFileName);
						esrContent = sr.ReadToEnd();
					}
					catch(Exception exc)
					{
						MessageBox.Show(TransactionForm, 
							TzLocalization.CreateToolTipText(113423, "Can not read ESR File:{x}{0}", exc.Message), 
							TzLocalization.CreateText(113422, "ESR File Open"), 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					finally
					{
						if(sr != null)
							sr.Close();
					}
					SendESRQuery(esrContent);
				}
			}
		}
		private void btn_ChooseAccount_Click(object sender, EventArgs e)
		{
			if(dg_ESRInvoice.SelectedRow != null)
			{
				ChooseInvoice(dg_ESRInvoice.SelectedRow);
			}
		}
		private async void btn_ESRDetail_Click(object sender, EventArgs e)
		{
			using(TzQuery sendQuery = new TzQuery(this, TzCommand.ESRDetailLookup))
			{
				btn_ESRDetail.Enabled = false;
				using(TzQuery readQuery = await client.TaskQuery(sendQuery))
				{
					if (this.IsDisposed || readQuery.Result != TzCommandError.NONE) return;
					btn_ESRDetail.Enabled = true;

					TzDataTable dt_EsrSettings = client.ClientCfg.ESRSettings.ToDataTable();
					try
					{
						using (TzFormDefaults form = new TzFormDefaults())
						{
							form.Mode = FormDefaultsMode.RECONCILIATION_SETTINGS;
							form.RFSettings.TableESRDetail = readQuery.DS.Tables[TzSchema.Tables.ESRDetail];
							if (form.ShowDialog(this) != DialogResult.OK) return;

							using (TzQuery query = new TzQuery(this, TzCommand.ESRDetailEdit))
							{
								query.DS.Tables.Add(form.RFSettings.ResultTableESRDetail);
								using (TzQuery saveQuery = await client.TaskQuery(query))
								{
									if (this.IsDisposed || saveQuery.Result != TzCommandError.NONE) return;
									this.toleranceDiscount = form.RFSettings.ToleranceDiscount;
									this.toleranceWriteOff = form.RFSettings.ToleranceWriteOff;
								}
							}
						}
					}
					finally
					{
						client.ClientCfg.ESRSettings.FromDataTable(dt_EsrSettings);
					}
				}
			}
		}

		private void loc_InvoiceToPay_TextChanged(object sender, EventArgs e)
		{
			CheckCurrencies();
		}
		private void btn_Print_ItemClicked(ToolStripItem item)
		{
			this.saveAfterPressPrint = true;
			this.guidReportToPrintAfterSave = (Guid)item.Tag;
			this.SaveTransaction();
		}

		private void menuItem_AddInvoice_Clicked(object sender, EventArgs e)
		{
			this.ChooseInvoice(null);
		}

		private void dg_ESRInvoice_BeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
		{
			if (this.IsNewTransaction == false)
			{
				args.Cancel = true;
				return;
			}
			foreach (TzRow row in rows)
			{
				if (((TzPaymentDetailInfo)row.Tag).IsGeneratedEmpty == false)
				{
					args.Cancel = true;
					return;
				}
			}
		}

		private void dg_ESRInvoice_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
		{
			if (columnName == TzInvoiceGridColumnNames.DOCUMENTDATE)
			{
				if (((TzPaymentDetailInfo)row.Tag).IsGeneratedEmpty == false)
				{
					args.Cancel = true;
				}
			}
		}
		#endregion
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel_Payment = new System.Windows.Forms.Panel();
			this.chb_ShowAll = new PelriDor.TzCheckBox();
			this.ce_Currencies = new PelriDor.ComboEditBox();
			this.tb_IBAName = new PelriDor.TzTextBox();
			this.de_PayAmount = new PelriDor.TzTextBox();
			this.de_TotalPay = new PelriDor.TzTextBox();
			this.be_BankAccount = new PelvaTor.TzBankAccountButtonEdit();
			this.btn_ESRDetail = new PelriDor.TzButton();
			this.btn_LoadESR = new PelriDor.TzButton();
			this.btn_ChooseInvoice = new PelriDor.TzButton();
			this.lbl_Currency = new PelriDor.TzLabel();
			this.lbl_TotalPayAmount = new PelriDor.TzLabel();
			this.lbl_PayAmount = new PelriDor.TzLabel();
			this.de_TotalPayFC = new PelriDor.TzTextBox();
			this.lbl_TotalPayAmountFC = new PelriDor.TzLabel();
			this.dg_ESRInvoice = new PelriDor.TzGrid();
			this.panel4 = new System.Windows.Forms.Panel();
			this.control_paymentInvoiceDetails = new PelvaTor.Controls.TzPaymentInvoiceDetails();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel_Payment.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dg_ESRInvoice)).BeginInit();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// be_NumberRange
			// 
			this.be_NumberRange.ButtonText = "";
			this.be_NumberRange.ButtonWidth = 24;
			this.be_NumberRange.ButtonWidthPercent = 23;
			this.be_NumberRange.Caption = "";
			this.be_NumberRange.EditText = "0";
			this.be_NumberRange.Location = new System.Drawing.Point(164, 3);
			this.be_NumberRange.Size = new System.Drawing.Size(139, 22);
			this.be_NumberRange.TabIndex = 3;
			// 
			// lbl_Date
			// 
			this.lbl_Date.TabIndex = 4;
			this.lbl_Date.Text = "";
			this.lbl_Date.TextID = 101202;
			// 
			// lbl_DocType
			// 
			this.lbl_DocType.TabIndex = 0;
			this.lbl_DocType.Text = "";
			this.lbl_DocType.TextID = 101000;
			// 
			// lbl_DocNumber
			// 
			this.lbl_DocNumber.TabIndex = 2;
			this.lbl_DocNumber.Text = "";
			this.lbl_DocNumber.TextID = 101001;
			// 
			// lbl_Difference
			// 
			this.lbl_Difference.TabIndex = 6;
			this.lbl_Difference.Text = "";
			this.lbl_Difference.TextID = 101203;
			// 
			// btn_SaveTransaction
			// 
			this.btn_SaveTransaction.Size = new System.Drawing.Size(148, 22);
			this.btn_SaveTransaction.TabIndex = 8;
			this.btn_SaveTransaction.Text = "";
			this.btn_SaveTransaction.TextID = 101204;
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 24);
			this.panel1.Visible = false;
			// 
			// panel2
			// 
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.lbl_TotalPayAmount);
			this.panel3.Controls.Add(this.lbl_PayAmount);
			this.panel3.Controls.Add(this.btn_LoadESR);
			this.panel3.Controls.Add(this.btn_ChooseInvoice);
			this.panel3.Controls.Add(this.lbl_Currency);
			this.panel3.Controls.Add(this.ce_Currencies);
			this.panel3.Controls.Add(this.tb_IBAName);
			this.panel3.Controls.Add(this.be_BankAccount);
			this.panel3.Controls.Add(this.de_TotalPay);
			this.panel3.Controls.Add(this.btn_ESRDetail);
			this.panel3.Controls.Add(this.de_PayAmount);
			this.panel3.Controls.Add(this.de_TotalPayFC);
			this.panel3.Controls.Add(this.lbl_TotalPayAmountFC);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 24);
			this.panel3.Size = new System.Drawing.Size(824, 76);
			this.panel3.TabIndex = 1;
			// 
			// tb_DocType
			// 
			this.tb_DocType.TabIndex = 1;
			// 
			// dtp_DocumentDate
			// 
			this.dtp_DocumentDate.TabIndex = 5;
			// 
			// edit_Difference
			// 
			this.edit_Difference.TabIndex = 7;
			// 
			// panel_Payment
			// 
			this.panel_Payment.Controls.Add(this.chb_ShowAll);
			this.panel_Payment.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel_Payment.Location = new System.Drawing.Point(0, 0);
			this.panel_Payment.Name = "panel_Payment";
			this.panel_Payment.Size = new System.Drawing.Size(824, 104);
			this.panel_Payment.TabIndex = 2;
			// 
			// chb_ShowAll
			// 
			this.chb_ShowAll.Location = new System.Drawing.Point(400, 8);
			this.chb_ShowAll.Name = "chb_ShowAll";
			this.chb_ShowAll.Size = new System.Drawing.Size(120, 24);
			this.chb_ShowAll.TabIndex = 12;
			this.chb_ShowAll.TabStop = false;
			this.chb_ShowAll.Text = "Show All Invoices";
			this.chb_ShowAll.TextID = 0;
			this.chb_ShowAll.Visible = false;
			// 
			// ce_Currencies
			// 
			this.ce_Currencies.Location = new System.Drawing.Point(238, 52);
			this.ce_Currencies.Name = "ce_Currencies";
			this.ce_Currencies.ReadOnly = false;
			this.ce_Currencies.SelectedIndex = -1;
			this.ce_Currencies.SelectedItem = null;
			this.ce_Currencies.Size = new System.Drawing.Size(64, 21);
			this.ce_Currencies.TabIndex = 4;
			this.ce_Currencies.TabStop = false;
			// 
			// tb_IBAName
			// 
			this.tb_IBAName.AllowPaste = true;
			this.tb_IBAName.Enabled = false;
			this.tb_IBAName.Location = new System.Drawing.Point(7, 28);
			this.tb_IBAName.MaxLength = 4000;
			this.tb_IBAName.Name = "tb_IBAName";
			this.tb_IBAName.ReadOnly = true;
			this.tb_IBAName.Size = new System.Drawing.Size(295, 20);
			this.tb_IBAName.TabIndex = 1;
			this.tb_IBAName.TabStop = false;
			this.tb_IBAName.WithTooltip = true;
			// 
			// de_PayAmount
			// 
			this.de_PayAmount.AllowPaste = true;
			this.de_PayAmount.InputType = PelriDor.TzInputType.MONEYBC;
			this.de_PayAmount.Location = new System.Drawing.Point(706, 4);
			this.de_PayAmount.MaxLength = 4000;
			this.de_PayAmount.Name = "de_PayAmount";
			this.de_PayAmount.Size = new System.Drawing.Size(112, 20);
			this.de_PayAmount.TabIndex = 9;
			this.de_PayAmount.Text = "0,00";
			this.de_PayAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_PayAmount.WithTooltip = true;
			// 
			// de_TotalPay
			// 
			this.de_TotalPay.AllowPaste = true;
			this.de_TotalPay.InputType = PelriDor.TzInputType.MONEYBC;
			this.de_TotalPay.Location = new System.Drawing.Point(706, 28);
			this.de_TotalPay.MaxLength = 4000;
			this.de_TotalPay.Name = "de_TotalPay";
			this.de_TotalPay.ReadOnly = true;
			this.de_TotalPay.Size = new System.Drawing.Size(112, 20);
			this.de_TotalPay.TabIndex = 11;
			this.de_TotalPay.TabStop = false;
			this.de_TotalPay.Text = "0,00";
			this.de_TotalPay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_TotalPay.WithTooltip = true;
			// 
			// be_BankAccount
			// 
			this.be_BankAccount.ButtonText = "GL Accounts";
			this.be_BankAccount.ButtonWidth = 118;
			this.be_BankAccount.ButtonWidthPercent = 40;
			this.be_BankAccount.Caption = "GL Accounts";
			this.be_BankAccount.DefaultColumnIndex = 0;
			this.be_BankAccount.DefaultValue = null;
			this.be_BankAccount.EditStyle = PelriDor.TzButtonEditStyle.Standard;
			this.be_BankAccount.EditText = "";
			this.be_BankAccount.FixedButton = false;
			this.be_BankAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_BankAccount.IsBindingGrid = false;
			this.be_BankAccount.Location = new System.Drawing.Point(6, 3);
			this.be_BankAccount.Name = "be_BankAccount";
			this.be_BankAccount.ReadOnly = false;
			this.be_BankAccount.Selectable = true;
			this.be_BankAccount.SelectedItem = null;
			this.be_BankAccount.Size = new System.Drawing.Size(296, 22);
			this.be_BankAccount.TabIndex = 0;
			this.be_BankAccount.UpdateDataHandler = null;
			this.be_BankAccount.Value = null;
			// 
			// btn_ESRDetail
			// 
			this.btn_ESRDetail.BackColor = System.Drawing.SystemColors.Control;
			this.btn_ESRDetail.Location = new System.Drawing.Point(320, 28);
			this.btn_ESRDetail.Name = "btn_ESRDetail";
			this.btn_ESRDetail.Size = new System.Drawing.Size(152, 22);
			this.btn_ESRDetail.TabIndex = 6;
			this.btn_ESRDetail.Text = "ESR Settings";
			this.btn_ESRDetail.TextID = 0;
			this.btn_ESRDetail.TooltipText = "";
			this.btn_ESRDetail.UseVisualStyleBackColor = false;
			this.btn_ESRDetail.Click += new System.EventHandler(this.btn_ESRDetail_Click);
			// 
			// btn_LoadESR
			// 
			this.btn_LoadESR.BackColor = System.Drawing.SystemColors.Control;
			this.btn_LoadESR.Location = new System.Drawing.Point(320, 3);
			this.btn_LoadESR.Name = "btn_LoadESR";
			this.btn_LoadESR.Size = new System.Drawing.Size(152, 22);
			this.btn_LoadESR.TabIndex = 5;
			this.btn_LoadESR.Text = "Load ESR File";
			this.btn_LoadESR.TextID = 0;
			this.btn_LoadESR.TooltipText = "";
			this.btn_LoadESR.UseVisualStyleBackColor = false;
			this.btn_LoadESR.Click += new System.EventHandler(this.btn_LoadESR_Click);
			// 
			// btn_ChooseInvoice
			// 
			this.btn_ChooseInvoice.BackColor = System.Drawing.SystemColors.Control;
			this.btn_ChooseInvoice.Enabled = false;
			this.btn_ChooseInvoice.Location = new System.Drawing.Point(320, 52);
			this.btn_ChooseInvoice.Name = "btn_ChooseInvoice";
			this.btn_ChooseInvoice.Size = new System.Drawing.Size(152, 22);
			this.btn_ChooseInvoice.TabIndex = 7;
			this.btn_ChooseInvoice.Text = "Choose Invoice";
			this.btn_ChooseInvoice.TextID = 0;
			this.btn_ChooseInvoice.TooltipText = "";
			this.btn_ChooseInvoice.UseVisualStyleBackColor = false;
			this.btn_ChooseInvoice.Click += new System.EventHandler(this.btn_ChooseAccount_Click);
			// 
			// lbl_Currency
			// 
			this.lbl_Currency.AutoEllipsis = true;
			this.lbl_Currency.Location = new System.Drawing.Point(130, 52);
			this.lbl_Currency.Name = "lbl_Currency";
			this.lbl_Currency.Size = new System.Drawing.Size(96, 20);
			this.lbl_Currency.TabIndex = 3;
			this.lbl_Currency.Text = "Currency";
			this.lbl_Currency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_Currency.TextID = 0;
			this.lbl_Currency.TooltipText = "";
			// 
			// lbl_TotalPayAmount
			// 
			this.lbl_TotalPayAmount.AutoEllipsis = true;
			this.lbl_TotalPayAmount.Location = new System.Drawing.Point(554, 28);
			this.lbl_TotalPayAmount.Name = "lbl_TotalPayAmount";
			this.lbl_TotalPayAmount.Size = new System.Drawing.Size(144, 20);
			this.lbl_TotalPayAmount.TabIndex = 10;
			this.lbl_TotalPayAmount.Text = "Total Pay Amount";
			this.lbl_TotalPayAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_TotalPayAmount.TextID = 0;
			this.lbl_TotalPayAmount.TooltipText = "";
			// 
			// lbl_PayAmount
			// 
			this.lbl_PayAmount.AutoEllipsis = true;
			this.lbl_PayAmount.Location = new System.Drawing.Point(554, 4);
			this.lbl_PayAmount.Name = "lbl_PayAmount";
			this.lbl_PayAmount.Size = new System.Drawing.Size(144, 20);
			this.lbl_PayAmount.TabIndex = 8;
			this.lbl_PayAmount.Text = "Pay Amount";
			this.lbl_PayAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_PayAmount.TextID = 0;
			this.lbl_PayAmount.TooltipText = "";
			// 
			// de_TotalPayFC
			// 
			this.de_TotalPayFC.AllowPaste = true;
			this.de_TotalPayFC.Enabled = false;
			this.de_TotalPayFC.InputType = PelriDor.TzInputType.MONEYBC;
			this.de_TotalPayFC.Location = new System.Drawing.Point(706, 52);
			this.de_TotalPayFC.MaxLength = 4000;
			this.de_TotalPayFC.Name = "de_TotalPayFC";
			this.de_TotalPayFC.ReadOnly = true;
			this.de_TotalPayFC.Size = new System.Drawing.Size(112, 20);
			this.de_TotalPayFC.TabIndex = 13;
			this.de_TotalPayFC.TabStop = false;
			this.de_TotalPayFC.Text = "0,00";
			this.de_TotalPayFC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_TotalPayFC.WithTooltip = true;
			// 
			// lbl_TotalPayAmountFC
			// 
			this.lbl_TotalPayAmountFC.AutoEllipsis = true;
			this.lbl_TotalPayAmountFC.Location = new System.Drawing.Point(554, 52);
			this.lbl_TotalPayAmountFC.Name = "lbl_TotalPayAmountFC";
			this.lbl_TotalPayAmountFC.Size = new System.Drawing.Size(144, 20);
			this.lbl_TotalPayAmountFC.TabIndex = 12;
			this.lbl_TotalPayAmountFC.Text = "Total Pay Amount FC";
			this.lbl_TotalPayAmountFC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_TotalPayAmountFC.TextID = 0;
			this.lbl_TotalPayAmountFC.TooltipText = "";
			// 
			// dg_ESRInvoice
			// 
			this.dg_ESRInvoice.ActivateFirstCellOnEnter = true;
			this.dg_ESRInvoice.AllowDelete = false;
			this.dg_ESRInvoice.AllowDrop = true;
			this.dg_ESRInvoice.AllowFiltering = true;
			this.dg_ESRInvoice.AllowMultiSelect = true;
			this.dg_ESRInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dg_ESRInvoice.BackColor = System.Drawing.Color.White;
			this.dg_ESRInvoice.BorderColor = System.Drawing.Color.Black;
			this.dg_ESRInvoice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dg_ESRInvoice.CanAddNewRow = false;
			this.dg_ESRInvoice.CanSearch = false;
			this.dg_ESRInvoice.ColumnBackColor = System.Drawing.Color.LightGray;
			this.dg_ESRInvoice.ConfigActive = false;
			this.dg_ESRInvoice.ConfirmDelete = false;
			this.dg_ESRInvoice.CopyCellVisibleWhenCreateNewRow = false;
			this.dg_ESRInvoice.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.dg_ESRInvoice.DoNotShowCaptionCreateNewRow = false;
			this.dg_ESRInvoice.FirstVisibleRowNumber = 0;
			this.dg_ESRInvoice.LineColor = System.Drawing.Color.LightGray;
			this.dg_ESRInvoice.Location = new System.Drawing.Point(6, 0);
			this.dg_ESRInvoice.Name = "dg_ESRInvoice";
			this.dg_ESRInvoice.ReadOnly = false;
			this.dg_ESRInvoice.RowsCount = 0;
			this.dg_ESRInvoice.RowsCountToSendRequest = 5;
			this.dg_ESRInvoice.ShowExportExcel = true;
			this.dg_ESRInvoice.Size = new System.Drawing.Size(812, 108);
			this.dg_ESRInvoice.Sortable = true;
			this.dg_ESRInvoice.TabIndex = 0;
			this.dg_ESRInvoice.UnFocusedSelectedColor = System.Drawing.Color.Gray;
			this.dg_ESRInvoice.VirtualSorting = false;
			this.dg_ESRInvoice.MouseDoubleClicked += new System.EventHandler(this.dg_Invoice_MouseDoubleClicked);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.dg_ESRInvoice);
			this.panel4.Controls.Add(this.control_paymentInvoiceDetails);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 100);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(824, 200);
			this.panel4.TabIndex = 4;
			// 
			// control_paymentInvoiceDetails
			// 
			this.control_paymentInvoiceDetails.DefDiscountAccountFID = -1;
			this.control_paymentInvoiceDetails.DefWriteOffAccountFID = -1;
			this.control_paymentInvoiceDetails.Difference = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.control_paymentInvoiceDetails.DifferencePercent = "";
			this.control_paymentInvoiceDetails.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.control_paymentInvoiceDetails.IsDiscountAccountChanged = false;
			this.control_paymentInvoiceDetails.IsWriteOffAccountChanged = false;
			this.control_paymentInvoiceDetails.LabelInvoiceCurrency = "Pay Amount";
			this.control_paymentInvoiceDetails.Location = new System.Drawing.Point(0, 108);
			this.control_paymentInvoiceDetails.MinimumSize = new System.Drawing.Size(779, 91);
			this.control_paymentInvoiceDetails.Name = "control_paymentInvoiceDetails";
			this.control_paymentInvoiceDetails.PayDifferenceEnabled = false;
			this.control_paymentInvoiceDetails.PersonRole = IxtaVik.TzPersonRole.DebtorPerson;
			this.control_paymentInvoiceDetails.Size = new System.Drawing.Size(824, 92);
			this.control_paymentInvoiceDetails.TabIndex = 1;
			this.control_paymentInvoiceDetails.ToleranceDays = 0;
			// 
			// TzPaymentESREditor
			// 
			this.Controls.Add(this.panel4);
			this.Name = "TzPaymentESREditor";
			this.Size = new System.Drawing.Size(824, 300);
			this.Controls.SetChildIndex(this.panelAddons, 0);
			this.Controls.SetChildIndex(this.panel2, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.panel3, 0);
			this.Controls.SetChildIndex(this.panel4, 0);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel_Payment.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dg_ESRInvoice)).EndInit();
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
