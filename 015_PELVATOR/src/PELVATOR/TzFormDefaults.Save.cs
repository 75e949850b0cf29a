/*
 * Saves the defaults dialog. It copies the checkbox, radio-button and picker values into the
 * client configuration, the payment-run settings and the default row set `drDefault`. It then
 * sends two server commands in sequence: first the client configuration together with the defaults
 * table, then the default texts. The dialog closes with OK only when both commands report no
 * error. On every other exit, including an exception, an error result or a disposed form, the
 * outer finally puts back the configuration values captured at the start. `Dispose` releases the
 * designer components.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using PelvaTor.Controls;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public partial class TzFormDefaults : TzForm
	{
		private async void Save()
		{
			// DialogResult None keeps the form open while the async save runs, and disabling OK
			// stops a second save from starting during the awaits.
			this.DialogResult = DialogResult.None;
			btn_OK.Enabled = false;

			// These snapshots are taken before any field is changed, so the outer finally can
			// write them back whenever the save does not end with OK.
			TzPaymentRunSettings paymentRunSettingsSaved = _client.UserCfg.PaymentRunSettings;
			bool reconciliationWithoutSubledgersSaved = _client.ClientCfg.ReconciliationWithoutSubledgers;
			bool camtValueDateAsDocDateSaved = _client.ClientCfg.CamtValueDateAsDocDate;
			bool? accSyncAutoResolveVatSaved = _client.ClientCfg.AccSyncAutoResolveVat;
			bool autoDistributeBudgetAmountsSaved = _client.ClientCfg.AutoDistributeBudgetAmounts;
			// ESR settings are exported to a table so they can be re-imported through
			// FromDataTable on rollback.
			TzDataTable dtEsrSettingsSaved = _client.ClientCfg.ESRSettings.ToDataTable();
			try
			{
				TzPaymentRunSettings newPaymentRunSettings = paymentRunSettingsSaved;
				newPaymentRunSettings.WithoutManualPaymentsDebtor = this.chb_DebtorWithoutPaymethods.Checked;
				newPaymentRunSettings.WithoutManualPaymentsCreditor = this.chb_CreditorWithoutPaymethods.Checked;
				newPaymentRunSettings.ToleranceDaysDebtor = this.de_DebtorTolerance.IntValue;
				newPaymentRunSettings.ToleranceDaysCreditor = this.de_CreditorTolerance.IntValue;
				_client.ClientCfg.ReconciliationWithoutSubledgers = chb_ReconciliationWithoutSubledgers.Checked;
				// The value is inverted: checking for the booking date means the value date is not
				// used as the document date.
				_client.ClientCfg.CamtValueDateAsDocDate = !chb_ReconciliationCheckingForBookingDate.Checked;
				_client.ClientCfg.AccSyncAutoResolveVat = chbAutoVatAssignment.Checked;
				_client.ClientCfg.AutoDistributeBudgetAmounts = chbEnableAutoDistribution.Checked;

				// If none of the three radio buttons is checked, DiscountDebtor keeps its previous
				// value; the same holds for the three blocks below.
				if (this.rb_DebtorCheckDate.Checked)
					newPaymentRunSettings.DiscountDebtor = (int) TzDebtorAccountsbalanceDiscountType.EntitlementCheck;
				else if (this.rb_DebtorAlwaysSubtract.Checked)
					newPaymentRunSettings.DiscountDebtor = (int) TzDebtorAccountsbalanceDiscountType.AlwaysDeduct;
				else if (this.rb_DebtorNeverSubtruct.Checked)
					newPaymentRunSettings.DiscountDebtor = (int) TzDebtorAccountsbalanceDiscountType.NeverDeduct;

				if (this.rb_CreditorCheckDate.Checked)
					newPaymentRunSettings.DiscountCreditor = (int) TzCreditorAccountsbalanceDiscountType.EntitlementCheck;
				else if (this.rb_CreditorAlwaysSubtract.Checked)
					newPaymentRunSettings.DiscountCreditor = (int) TzCreditorAccountsbalanceDiscountType.AlwaysDeduct;
				else if (this.rb_CreditorNeverSubtruct.Checked)
					newPaymentRunSettings.DiscountCreditor = (int) TzCreditorAccountsbalanceDiscountType.NeverDeduct;

				//Debtor
				if (rb_DebtorDueDateInvoice.Checked)
					newPaymentRunSettings.DueDateTypeDebtor = (int) TzDebtorAccountsbalanceDuedateType.InvoiceDate;
				else if (rb_DebtorDueDateDiscount.Checked)
					newPaymentRunSettings.DueDateTypeDebtor = (int) TzDebtorAccountsbalanceDuedateType.ClearingDateDuedate;
				else if (rb_DebtorDiscountDueDate.Checked)
					newPaymentRunSettings.DueDateTypeDebtor = (int) TzDebtorAccountsbalanceDuedateType.Doubledue;

				//Creditor
				if (rb_CreditorDueDateInvoice.Checked)
					newPaymentRunSettings.DueDateTypeCreditor = (int) TzCreditorAccountsbalanceDuedateType.InvoiceDate;
				else if (rb_CreditorDueDateDiscount.Checked)
					newPaymentRunSettings.DueDateTypeCreditor = (int) TzCreditorAccountsbalanceDuedateType.ClearingDateDuedate;
				else if (rb_CreditorDiscountDueDate.Checked)
					newPaymentRunSettings.DueDateTypeCreditor = (int) TzCreditorAccountsbalanceDuedateType.Doubledue;

				// Each default filter entry takes the data ID currently selected in its picker
				// control.
				this.drDefault[TzIsDefaultFilter.Party].Value = this.be_Parties.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.DebtorWriteOff].Value = this.be_DebtorWriteOff.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.DebtorDiscount].Value = this.be_DebtorDiscount.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.CreditorWriteOff].Value = this.be_CreditorWriteOff.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.CreditorDiscount].Value = this.be_CreditorDiscount.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.RoundingAccount].Value = this.be_RoundingAccount.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.ShippingAccount].Value = this.be_ShippingAccount.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.ChargeAccount].Value = this.be_ChargeAccount.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.DiscountAccount].Value = this.be_DiscountAccount.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.AccrualAccount].Value = this.be_AccrualAccount.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.DefferalAccount].Value = this.be_DefferalAccount.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.FeeAccount].Value = this.be_Fee.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.DebitAccount].Value = this.be_Debit.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.CreditAccount].Value = this.be_Credit.SelectedDataID;
				// The value -1 is stored when the combo has no selection or the item is not a
				// TzDataRow.
				this.drDefault[TzIsDefaultFilter.DebtorPaymentType].Value =
					(this.cmb_DebtorPaymentType.SelectedItem as TzDataRow)?.ID ?? -1;
				this.drDefault[TzIsDefaultFilter.CreditorPaymentType].Value =
					(this.cmb_CreditorPaymentType.SelectedItem as TzDataRow)?.ID ?? -1;
				this.drDefault[TzIsDefaultFilter.CamtKassenkonto].Value = this.be_CamtKasse.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.CamtAufwandskonto].Value = this.be_CamtCost.SelectedDataID;
				this.drDefault[TzIsDefaultFilter.CamtErtragskonto].Value = this.be_CamtRevenue.SelectedDataID;

				TzQuery actquery = new TzQuery(TzCommand.SaveESRSettings);
				try
				{
					// _taskId holds the GUID of the command in flight and is reset to Guid.Empty
					// once the reply arrives.
					_taskId = actquery.CmdGUID;

					// ESR settings are reloaded from RFSettings.ResultTableESRDetail before
					// SaveClientConfig writes the configuration into this query.
					_client.ClientCfg.ESRSettings.FromDataTable(new TzDataTable(RFSettings.ResultTableESRDetail));
					_client.SaveClientConfig(actquery);
					
					// The defaults table travels in the same query, so the configuration and the
					// defaults go to the server as one command.
					actquery.DS.Tables.Add(drDefault.ExportToDataTable());

					using (TzQuery qry = await _client.TaskQuery(actquery))
					{
						_taskId = Guid.Empty;
						// The form may have been closed during the await; returning here leaves
						// DialogResult not OK, so the finally restores the configuration.
						if (IsDisposed)
							return;

						// On a server error, OK is re-enabled so the user can retry; DialogResult
						// stays None, which triggers the rollback in the outer finally.
						if (qry.Result != TzCommandError.None)
						{
							btn_OK.Enabled = true;
							return;
						}
					}
				}
				finally
				{
					if (actquery != null)
						actquery.Dispose();
				}

				// Default-Texte speichern
				DataTable dtJokers = new DataTable("DefaultText");
				dtJokers.Columns.Add("text", typeof (string));
				dtJokers.Columns.Add("textIndex", typeof (int));
				dtJokers.Columns.Add("jokerTypeFID", typeof (int));
				// Rows never set defaultTextID, so every row carries Guid.Empty in that column.
				dtJokers.Columns.Add("defaultTextID", typeof (Guid)).DefaultValue = Guid.Empty;
				// One row is built per text box in ht_Controls, holding its trimmed text plus the
				// record's index and joker type.
				foreach (TzJokerTypeRecord RecordEntry in ht_Controls.Keys)
				{
					TzTextBox tbControl = ht_Controls[RecordEntry];
					DataRow drTemp = dtJokers.NewRow();
					drTemp["text"] = tbControl.Text.Trim();
					drTemp["textIndex"] = RecordEntry.RecordIndex;
					drTemp["jokerTypeFID"] = (int)RecordEntry.JokerType;
					dtJokers.Rows.Add(drTemp);
				}

				// The second command is only reached after the first returned no error, and it
				// uses the form-bound constructor.
				actquery = new TzQuery(this, TzCommand.SaveGlobalSettings);
				try
				{
					_taskId = actquery.CmdGUID;
					
					actquery.DS.Tables.Add(dtJokers);
	
					using (TzQuery qry = await _client.TaskQuery(actquery))
					{
						_taskId = Guid.Empty;
						if (IsDisposed)
							return;

						if (qry.Result != TzCommandError.None)
						{
							btn_OK.Enabled = true;
							return;
						}
					}
				}
				finally
				{
					if (actquery != null)
						actquery.Dispose();
				}

				// DialogResult must be OK before Close so that the finally raises DefaultsChanged
				// instead of restoring the saved values.
				this.DialogResult = DialogResult.OK;
				btn_OK.Enabled = true;
				this.Close();
			}
			finally
			{
				// Subscribers receive the updated drDefault only on success; otherwise the
				// configuration values captured before editing are written back.
				if (this.DialogResult == DialogResult.OK)
					DefaultsChanged?.Invoke(drDefault);
				else
				{
					_client.UserCfg.PaymentRunSettings = paymentRunSettingsSaved;
					_client.ClientCfg.ESRSettings.FromDataTable(dtEsrSettingsSaved);
					_client.ClientCfg.ReconciliationWithoutSubledgers = reconciliationWithoutSubledgersSaved;
					_client.ClientCfg.CamtValueDateAsDocDate = camtValueDateAsDocDateSaved;
					_client.ClientCfg.AccSyncAutoResolveVat = accSyncAutoResolveVatSaved;
					_client.ClientCfg.AutoDistributeBudgetAmounts = autoDistributeBudgetAmountsSaved;
				}
			}
		}

		/// <summary>
		///    Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on explicit disposal, not when called from a
			// finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
