/*
 * Shows turnover and invoice data for one party's debtor or creditor role, and keeps the per-tab
 * control settings of the party form. GetStatistics and GetInvoices each send a one-row "Party"
 * request table to the server through client.ProcessQuery and, on success, write the returned
 * "PartyTurnover" figures into the edit fields or pass the "Invoice" table to FillInvoices, which
 * rebuilds the matching grid. The isDebtor flag picks the role code sent and which set of debtor
 * or creditor controls is filled. LoadControlSettings and SaveControlSettings share csc and key
 * everything on tab_Control.SelectedTab: load fills csc with the selected tab's controls, and save
 * writes csc's result back to that tab's property in TzClient.ClientConfig.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzFormParty : TzFormModify
    {
        // Party Tab

        #region Logic

        /// <summary>Gets the statistics.</summary>
        /// <param name="isDebtor">if set to <c>true</c> [is debtor].</param>
        private void GetStatistics(bool isDebtor)
        {
            // Holds the request that is sent, while result holds the server reply; both are
            // disposed at the end on the success and error paths alike.
            TzQuery query;
            TzQuery result;
            DataTable dt;
            DataRow dr;
            TzCommandError commandError;
            DataSet ds;

            // The request table is built by hand, and its name and column names are what the
            // server reads for QuerySBUser, so renaming any of them changes the request.
            query = new TzQuery(this, TzCommand.QuerySBUser);
            dt = new DataTable("Party");
            _ = dt.Columns.Add("partyID", typeof(int));
            _ = dt.Columns.Add("personRoleFID", typeof(int));
            _ = dt.Columns.Add("isOpen", typeof(bool));
            dr = dt.NewRow();
            dr["partyID"] = m_PartyInfo[TzPartyFilter.PartyID].IntValue;
            // The role code is 2 when isDebtor is true and 3 otherwise, so one method serves both
            // tabs.
            dr["personRoleFID"] = isDebtor ? 2 : 3;
            // isOpen is the negation of the "all invoices" checkbox for the role. For example,
            // with chb_DebtorAllInvoices checked, isOpen is false; with it unchecked, isOpen is
            // true. The same value drives the invoice grid that is filled further down.
            dr["isOpen"] = isDebtor ? !chb_DebtorAllInvoices.Checked : !chb_CreditorAllInvoices.Checked;
            dt.Rows.Add(dr);
            query.DS.Tables.Add(dt);
            // The call is synchronous, and the form fields below are only touched when the reply
            // reports TzCommandError.None; on any other error the existing values stay as they
            // were.
            result = client.ProcessQuery(query);
            commandError = result.Result;
            ds = result.DS;
            if (commandError == TzCommandError.None)
            {
                // Expects the reply to hold a "PartyTurnover" table with at least one row, and
                // reads only its first row. The same reply also carries the "Invoice" table, so
                // one round trip fills both the statistics and the invoice grid.
                dr = ds.Tables["PartyTurnover"].Rows[0];
                var invoiceTable = ds.Tables["Invoice"];
                if (isDebtor)
                {
                    // Total turnover.
                    edit_DTurnoverCurrentYear.DecimalValue = Convert.ToDecimal(dr["turnoverCY"]);
                    edit_DTurnoverAllYears.DecimalValue = Convert.ToDecimal(dr["turnoverAY"]);
                    edit_DTurnoverPreviousYear.DecimalValue = Convert.ToDecimal(dr["turnoverPY"]);
                    edit_DTurnoverPrePreviousYear.DecimalValue = Convert.ToDecimal(dr["turnoverPPY"]);

                    // Invoice counts go through Convert.ToString into plain text, so a DBNull
                    // shows as an empty string, while the decimal and int conversions around it
                    // expect non-null values.
                    edit_DNInvoicesTurnoverAllYears.Text = Convert.ToString(dr["invoiceCountAY"]);
                    edit_DNInvoicesTurnoverCurrentYear.Text = Convert.ToString(dr["invoiceCountCY"]);
                    edit_DNInvoicesTurnoverPreviousYear.Text = Convert.ToString(dr["invoiceCountPY"]);
                    edit_DNInvoicesTurnoverPrePreviousYear.Text = Convert.ToString(dr["invoiceCountPPY"]);

                    edit_DCurrentBalance.DecimalValue = Convert.ToDecimal(dr["currentBalance"]);

                    // Average payment days and the counts of closed invoices are converted with
                    // Convert.ToInt32, which rounds a fractional server value to the nearest even
                    // integer.
                    edit_EveragePaymentDays_Debtor.IntValue = Convert.ToInt32(dr["AveragePaymentDaysAY"]);
                    edit_EveragePaymentDaysCurrentFY_Debtor.IntValue = Convert.ToInt32(dr["AveragePaymentDaysCY"]);

                    edit_paymentDaysAllYearsCount_Debtor.IntValue = Convert.ToInt32(dr["closeInvoiceCountAY"]);
                    edit_paymentDaysCurrentYearCount_Debtor.IntValue = Convert.ToInt32(dr["closeInvoiceCountCY"]);

                    // The postings grid is emptied before the invoice grid is rebuilt, so no rows
                    // from an earlier load stay on screen next to the new invoice list.
                    grid_DebtorPostings.ClearRows();
                    FillInvoices(invoiceTable, grid_DebtorPartyInvoices);
                }
                else
                {
                    // Total turnover.
                    edit_CTurnoverCurrentYear.DecimalValue = Convert.ToDecimal(dr["turnoverCY"]);
                    edit_CTurnoverAllYears.DecimalValue = Convert.ToDecimal(dr["turnoverAY"]);
                    edit_CTurnoverPreviousYear.DecimalValue = Convert.ToDecimal(dr["turnoverPY"]);
                    edit_CTurnoverPrePreviousYear.DecimalValue = Convert.ToDecimal(dr["turnoverPPY"]);

                    edit_CNInvoicesTurnoverAllYears.Text = Convert.ToString(dr["invoiceCountAY"]);
                    edit_CNInvoicesTurnoverCurrentYear.Text = Convert.ToString(dr["invoiceCountCY"]);
                    edit_CNInvoicesTurnoverPreviousYear.Text = Convert.ToString(dr["invoiceCountPY"]);
                    edit_CNInvoicesTurnoverPrePreviousYear.Text = Convert.ToString(dr["invoiceCountPPY"]);

                    edit_EveragePaymentDays_Creditor.IntValue = Convert.ToInt32(dr["AveragePaymentDaysAY"]);
                    edit_EveragePaymentDaysCurrentFY_Creditor.IntValue = Convert.ToInt32(dr["AveragePaymentDaysCY"]);

                    edit_paymentDaysAllYearsCount_Creditor.IntValue = Convert.ToInt32(dr["closeInvoiceCountAY"]);
                    edit_paymentDaysCurrentYearCount_Creditor.IntValue = Convert.ToInt32(dr["closeInvoiceCountCY"]);
                    edit_CCurrentBalance.DecimalValue = Convert.ToDecimal(dr["currentBalance"]);

                    // Empties the creditor postings grid for the same reason as the debtor branch
                    // before refilling the creditor invoice grid.
                    grid_CreditorPostings.ClearRows();
                    FillInvoices(invoiceTable, grid_CreditorPartyInvoices);
                }
            }
            // Disposal runs after the reply has been fully copied into controls, so no DataTable
            // from result.DS is used after this point.
            query.Dispose();
            result.Dispose();
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>Gets the invoices.</summary>
        /// <param name="isDebtor">if set to <c>true</c> [is debtor].</param>
        private void GetInvoices(bool isDebtor)
        {
            // Uses the same request shape as GetStatistics plus an invoiceID column, but reloads
            // only the invoice grid and leaves the statistics fields and postings grids untouched.
            TzQuery query;
            TzQuery result;
            DataTable dt;
            DataRow dr;
            TzCommandError commandError;
            DataTable table;

            // Uses QuerySBInvoice instead of QuerySBUser, so the reply is read only for its
            // "Invoice" table.
            query = new TzQuery(this, TzCommand.QuerySBInvoice);
            dt = new DataTable("Party");
            _ = dt.Columns.Add("partyID", typeof(int));
            _ = dt.Columns.Add("personRoleFID", typeof(int));
            _ = dt.Columns.Add("isOpen", typeof(bool));
            // invoiceID is typed as Guid and sent as Guid.Empty in every call from this method.
            _ = dt.Columns.Add("invoiceID", typeof(Guid));
            dr = dt.NewRow();
            dr["partyID"] = m_PartyInfo[TzPartyFilter.PartyID].IntValue;
            dr["personRoleFID"] = isDebtor ? 2 : 3;
            // Uses the same open-only rule as GetStatistics: an unchecked "all invoices" checkbox
            // sends isOpen = true.
            dr["isOpen"] = isDebtor ? !chb_DebtorAllInvoices.Checked : !chb_CreditorAllInvoices.Checked;
            dr["invoiceID"] = Guid.Empty;
            dt.Rows.Add(dr);
            query.DS.Tables.Add(dt);
            result = client.ProcessQuery(query);
            commandError = result.Result;
            if (commandError == TzCommandError.None)
            {
                // Invoices.
                table = result.DS.Tables["Invoice"];
                FillInvoices(table, isDebtor ? grid_DebtorPartyInvoices : grid_CreditorPartyInvoices);
            }
            // Both query objects are released once the grid has been filled, on the success and
            // error paths alike.
            query.Dispose();
            result.Dispose();
        }

        //---------------------------------------------------------------------------------------------

        /// <summary>Fills the invoices.</summary>
        /// <param name="dt">The dt.</param>
        /// <param name="grid">The grid.</param>
        private void FillInvoices(DataTable dt, TzGrid grid)
        {
            // BeginUpdate and EndUpdate bracket the whole rebuild, and the rows are added in one
            // AddRange call, so the grid is redrawn once instead of once per invoice.
            grid.BeginUpdate();
            // Existing rows are always cleared first, so an empty dt leaves the grid empty rather
            // than showing stale invoices.
            grid.ClearRows();
            // The list capacity is preset to the source row count, because exactly one grid row is
            // built for each DataRow.
            var invoiceRows = new List<TzRow>(dt.Rows.Count);
            foreach (DataRow dr in dt.Rows)
            {
                // Each DataRow is wrapped in TzInvoiceDataRow, whose typed accessors (IntValue,
                // StringTrimValue, DateTimeValue, DecimalValue) give the values copied into the
                // grid cells.
                TzInvoiceDataRow invoiceDataRow = new TzInvoiceDataRow(dr);

                // Build visible row.
                var row = grid.NewRow();
                row["invoiceNum"].Value = invoiceDataRow["invoiceNum"].IntValue;
                row["freeInvoiceNum"].Value = invoiceDataRow["freeInvoiceNum"].StringTrimValue;
                row["invoiceDate"].Value = invoiceDataRow["invoiceDate"].DateTimeValue;
                row["dueDate"].Value = invoiceDataRow["dueDate"].DateTimeValue;
                row["text"].Value = invoiceDataRow["text"].StringTrimValue;
                row["totalAmount"].Value = invoiceDataRow["totalAmount"].DecimalValue;
                row["balance"].Value = invoiceDataRow["balance"].DecimalValue;
                row["currencyCode"].Value = invoiceDataRow["currencyCode"].StringTrimValue;
                // Compares the invoice currency with the currency of TzClient.Instance.Client. For
                // example, if both are 1, the three foreign-currency cells are hidden; if the
                // invoice has 2, they stay visible.
                if (invoiceDataRow["currencyFID"].IntValue == TzClient.Instance.Client[TzClientFrnFilter.CurrencyFID].IntValue)
                {
                    row["totalAmountFC"].Visible = false;
                    row["balanceFC"].Visible = false;
                    row["exchangeRate"].Visible = false;
                }

                // The foreign-currency values are assigned whether or not the cells were hidden
                // above, so every row carries the full data.
                row["totalAmountFC"].Value = invoiceDataRow["totalAmountFC"].DecimalValue;
                row["balanceFC"].Value = invoiceDataRow["balanceFC"].DecimalValue;
                row["exchangeRate"].Value = invoiceDataRow["exchangeRate"].DecimalValue;
                // The wrapper is stored in row.Tag so code working on a selected grid row can
                // reach the full invoice data, not only the visible columns.
                row.Tag = invoiceDataRow;

                invoiceRows.Add(row);
            }
            // Rows are added in the same order as dt.Rows, so the server's ordering is kept.
            grid.Rows.AddRange(invoiceRows);
            grid.EndUpdate();
        }

        //---------------------------------------------------------------------------------------------

        /// <summary>Determines whether [is save data].</summary>
        /// <returns>DialogResult.</returns>
        private DialogResult IsSaveData()
        {
            // Shows a modal Yes/No question with localized caption and text; the English strings
            // are passed along with each text ID. Because of MessageBoxButtons.YesNo, the result
            // is either DialogResult.Yes or DialogResult.No.
            return MessageBox.Show(TzLocalization.CreateText(27524, "Do you want to save your changes?"), TzLocalization.CreateText(27525, "Saving Data ..."), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        //---------------------------------------------------------------------------------------------

        /// <summary>Loads the control settings.</summary>
        private void LoadControlSettings()
        {
            // Clears the items first so controls registered for an earlier tab are never mixed
            // with those of the tab now selected; when ClientConfig is null the list is left
            // empty.
            csc.ClearItems();
            if (TzClient.ClientConfig == null) return;

            // Exactly one of the three tab blocks runs, chosen by the selected tab. With any other
            // tab selected, csc stays empty and no settings are loaded.
            if (tab_Control.SelectedTab == tab_Party)
            {
                // Each item gets a text ID, a settings key, the control, three flags and, where
                // one exists, its label. The third flag is true only for the party number, party
                // name and the form's buttons.
                csc.AddItem(new TzControlSettingsItem(lbl_PartyNum.TextID, "PartyNum", edit_PartyNum, true, true, true, lbl_PartyNum));
                csc.AddItem(new TzControlSettingsItem(lbl_FreePartyNum.TextID, "FreePartyNum", tb_FreePartyNum, true, true, false, lbl_FreePartyNum));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyUID.TextID, "PartyUID", tb_PartyUID, true, true, false, lbl_PartyUID));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyLEI.TextID, "PartyLEI", tb_PartyLEI, true, true, false, lbl_PartyLEI));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyShortName.TextID, "PartyShortName", tb_PartyShortName, true, true, false, lbl_PartyShortName));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyName.TextID, "PartyName", tb_PartyName, true, true, true, lbl_PartyName));
                // The two address lines have no label control, so literal text IDs are given and
                // the label argument is left out.
                csc.AddItem(new TzControlSettingsItem(27527, "Line1", tb_PartyLine1, true, true, false));
                csc.AddItem(new TzControlSettingsItem(27528, "Line2", tb_PartyLine2, true, true, false));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyCountry.TextID, "PartyCountry", ce_PartyCountry, true, true, false, lbl_PartyCountry));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyZIPCode.TextID, "PartyZIPCode", tb_PartyZIPCode, true, true, false, lbl_PartyZIPCode));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyCity.TextID, "PartyCity", cb_PartyCity, true, true, false, lbl_PartyCity));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyAddress.TextID, "PartyAddress", tb_PartyAddress, true, true, false, lbl_PartyAddress));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyAddress2.TextID, "PartyAddress2", tb_PartyAddress2, true, true, false, lbl_PartyAddress2));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyLanguage.TextID, "PartyLanguage", ce_PartyLanguage, true, true, false, lbl_PartyLanguage));
                csc.AddItem(new TzControlSettingsItem(chb_PartyPrivate.TextID, "PartyPrivate", chb_PartyPrivate, true, true, false));
                csc.AddItem(new TzControlSettingsItem(lbl_PTitle.TextID, "PTitle", cb_PTitle, true, true, false, lbl_PTitle));
                csc.AddItem(new TzControlSettingsItem(lbl_PFirstName.TextID, "PFirstName", tb_PFirstName, true, true, false, lbl_PFirstName));
                csc.AddItem(new TzControlSettingsItem(lbl_PMiddleName.TextID, "PMiddleName", tb_PMiddleName, true, true, false, lbl_PMiddleName));
                csc.AddItem(new TzControlSettingsItem(lbl_PLastName.TextID, "PLastName", tb_PLastName, true, true, false, lbl_PLastName));
                csc.AddItem(new TzControlSettingsItem(lbl_PTitleSuffix.TextID, "PTitleSuffix", tb_PTitleSuffix, true, true, false, lbl_PTitleSuffix));
                csc.AddItem(new TzControlSettingsItem(lbl_PJobTitle.TextID, "PJobTitle", tb_PJobTitle, true, true, false, lbl_PJobTitle));
                csc.AddItem(new TzControlSettingsItem(lbl_PTel.TextID, "PTel", tb_PTel, true, true, false, lbl_PTel));
                csc.AddItem(new TzControlSettingsItem(lbl_PMobileTel.TextID, "PMobileTel", tb_PMobileTel, true, true, false, lbl_PMobileTel));
                csc.AddItem(new TzControlSettingsItem(lbl_PEMail.TextID, "PEMail", tb_PEMail, true, true, false, lbl_PEMail));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyTel.TextID, "PartyTel", tb_PartyTel, true, true, false, lbl_PartyTel));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyFax.TextID, "PartyFax", tb_PartyFax, true, true, false, lbl_PartyFax));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyEMail.TextID, "PartyEMail", tb_PartyEMail, true, true, false, lbl_PartyEMail));
                csc.AddItem(new TzControlSettingsItem(lbl_PartyWeb.TextID, "PartyWeb", tb_PartyWeb, true, true, false, lbl_PartyWeb));
                csc.AddItem(new TzControlSettingsItem(line_PSalutation.TextID, "PSalutation", tb_PSalutation, true, true, false, line_PSalutation));
                csc.AddItem(new TzControlSettingsItem(line_PNotes.TextID, "PNotes", tb_PartyRemarks, true, true, false, line_PNotes));

                // The party buttons are registered after the fields; all four get the third flag
                // set to true.
                csc.AddItem(new TzControlSettingsItem(btn_PartyNew.TextID, "PartyNew", btn_PartyNew, true, true, true));
                csc.AddItem(new TzControlSettingsItem(btn_PartyApply.TextID, "PartyApply", btn_PartyApply, true, true, true));
                csc.AddItem(new TzControlSettingsItem(btn_PartySave.TextID, "PartySave", btn_PartySave, true, true, true));
                csc.AddItem(new TzControlSettingsItem(btn_PartyCancel.TextID, "PartyCancel", btn_PartyCancel, true, true, true));

                // Settings are applied only after all items have been added, so every key in the
                // stored party settings can be matched to a registered control.
                csc.LoadConfig(TzClient.ClientConfig.PartyControlSettings);
                return;
            }

            if (tab_Control.SelectedTab == tab_Debtor)
            {
                // The debtor checkbox is the only debtor field with the third flag set to true;
                // apart from it, only the three debtor buttons have it set.
                csc.AddItem(new TzControlSettingsItem(chb_Debtor.TextID, "Debtor", chb_Debtor, true, true, true));
                csc.AddItem(new TzControlSettingsItem(lbl_DebtorCreditLine.TextID, "DebtorCreditLine", edit_DebtorCreditLine, true, true, false, lbl_DebtorCreditLine));
                csc.AddItem(new TzControlSettingsItem(lbl_DebtorTerms.TextID, "DebtorTerms", ce_DebtorTerms, true, true, false, lbl_DebtorTerms));
                csc.AddItem(new TzControlSettingsItem(lbl_DebtorFreeCode.TextID, "DebtorFreeCode", tb_DebtorFree, true, true, false, lbl_DebtorFreeCode));
                csc.AddItem(new TzControlSettingsItem(lbl_MaximumReminderLevel.TextID, "DebtorMaxReminderLevel", cmb_ReminderLevel, true, true, false, lbl_MaximumReminderLevel));
                csc.AddItem(new TzControlSettingsItem(chb_IsDebtorInactiv.TextID, "IsDebtorInactiv", chb_IsDebtorInactiv, true, true, false));
                csc.AddItem(new TzControlSettingsItem(chb_DebtorNoReminders.TextID, "DebtorNoReminders", chb_DebtorNoReminders, true, true, false));
                // The contra-account button edit is registered with its account-name box and
                // balance display as companion controls instead of a label, and takes its text ID
                // from ButtonTextID.
                csc.AddItem(new TzControlSettingsItem(be_DebtorContraAccount.ButtonTextID, "DebtorContraAccount", be_DebtorContraAccount, true, true, false, tb_DebtorAccountName, de_DebtorAccountBalance));
                csc.AddItem(new TzControlSettingsItem(lbl_DTitle.TextID, "DTitle", cb_DTitle, true, true, false, lbl_DTitle));
                csc.AddItem(new TzControlSettingsItem(lbl_DFirstName.TextID, "DFirstName", tb_DFirstName, true, true, false, lbl_DFirstName));
                csc.AddItem(new TzControlSettingsItem(lbl_DMiddleName.TextID, "DMiddleName", tb_DMiddleName, true, true, false, lbl_DMiddleName));
                csc.AddItem(new TzControlSettingsItem(lbl_DLastName.TextID, "DLastName", tb_DLastName, true, true, false, lbl_DLastName));
                csc.AddItem(new TzControlSettingsItem(lbl_DTitleSuffix.TextID, "DTitleSuffix", tb_DTitleSuffix, true, true, false, lbl_DTitleSuffix));
                csc.AddItem(new TzControlSettingsItem(lbl_DJobTitle.TextID, "DJobTitle", tb_DJobTitle, true, true, false, lbl_DJobTitle));
                csc.AddItem(new TzControlSettingsItem(lbl_DTel.TextID, "DTel", tb_DTel, true, true, false, lbl_DTel));
                csc.AddItem(new TzControlSettingsItem(lbl_DMobileTel.TextID, "DMobileTel", tb_DMobilTel, true, true, false, lbl_DMobileTel));
                csc.AddItem(new TzControlSettingsItem(lbl_DEMail.TextID, "DEMail", tb_DEMail, true, true, false, lbl_DEMail));
                csc.AddItem(new TzControlSettingsItem(line_DebtorSalutation.TextID, "DebtorSalutation", tb_DSalutation, true, true, false, line_DebtorSalutation));
                // The payment-methods grid is registered like an input field, with its separator
                // line as the label.
                csc.AddItem(new TzControlSettingsItem(line_DebtorPayMethods.TextID, "DebtorPayMethods", grid_Debtor, true, true, false, line_DebtorPayMethods));

                csc.AddItem(new TzControlSettingsItem(btn_DebtorApply.TextID, "DebtorApply", btn_DebtorApply, true, true, true));
                csc.AddItem(new TzControlSettingsItem(btn_DebtorSave.TextID, "DebtorSave", btn_DebtorSave, true, true, true));
                csc.AddItem(new TzControlSettingsItem(btn_DebtorCancel.TextID, "DebtorCancel", btn_DebtorCancel, true, true, true));
                // Loads the stored debtor settings into the items just added, then returns so the
                // creditor check is skipped.
                csc.LoadConfig(TzClient.ClientConfig.DebtorControlSettings);
                return;
            }

            if (tab_Control.SelectedTab == tab_Creditor)
            {
                // Mirrors the debtor block for the creditor tab; the creditor tab has VAT number
                // and customer-number fields, and it has no reminder fields.
                csc.AddItem(new TzControlSettingsItem(chb_Creditor.TextID, "Creditor", chb_Creditor, true, true, true));
                csc.AddItem(new TzControlSettingsItem(lbl_CreditorCreditLine.TextID, "CreditorCreditLine", edit_CreditorCreditLine, true, true, false, lbl_CreditorCreditLine));
                csc.AddItem(new TzControlSettingsItem(lbl_CreditorTerms.TextID, "CreditorTerms", ce_CreditorTerms, true, true, false, lbl_CreditorTerms));
                csc.AddItem(new TzControlSettingsItem(lbl_CreditorFreeCode.TextID, "CreditorFreeCode", tb_CreditorFree, true, true, false, lbl_CreditorFreeCode));
                csc.AddItem(new TzControlSettingsItem(chb_IsCreditorInactiv.TextID, "IsCreditorInactiv", chb_IsCreditorInactiv, true, true, false));
                csc.AddItem(new TzControlSettingsItem(lbl_CreditorVATNumber.TextID, "CreditorVATNumber", tb_CreditorVATNumber, true, true, false, lbl_CreditorVATNumber));
                csc.AddItem(new TzControlSettingsItem(lbl_CreditorOurCustomerNo.TextID, "CreditorOurCustomerNo", tb_CreditorOurCustomNum, true, true, false, lbl_CreditorOurCustomerNo));
                // As on the debtor side, the contra-account entry carries the account name and
                // balance controls instead of a label.
                csc.AddItem(new TzControlSettingsItem(be_CreditorContraAccount.ButtonTextID, "CreditorContraAccount", be_CreditorContraAccount, true, true, false, tb_CreditorAccountName, de_CreditorAccountBalance));
                csc.AddItem(new TzControlSettingsItem(lbl_CTitle.TextID, "CTitle", cb_CTitle, true, true, false, lbl_CTitle));
                csc.AddItem(new TzControlSettingsItem(lbl_CFirstName.TextID, "CFirstName", tb_CFirstName, true, true, false, lbl_CFirstName));
                csc.AddItem(new TzControlSettingsItem(lbl_CMiddleName.TextID, "CMiddleName", tb_CMiddleName, true, true, false, lbl_CMiddleName));
                csc.AddItem(new TzControlSettingsItem(lbl_CLastName.TextID, "CLastName", tb_CLastName, true, true, false, lbl_CLastName));
                csc.AddItem(new TzControlSettingsItem(lbl_CTitleSuffix.TextID, "CTitleSuffix", tb_CTitleSuffix, true, true, false, lbl_CTitleSuffix));
                csc.AddItem(new TzControlSettingsItem(lbl_CJobTitle.TextID, "CJobTitle", tb_CJobTitle, true, true, false, lbl_CJobTitle));
                csc.AddItem(new TzControlSettingsItem(lbl_CTel.TextID, "CTel", tb_CTel, true, true, false, lbl_CTel));
                csc.AddItem(new TzControlSettingsItem(lbl_CMobileTel.TextID, "CMobileTel", tb_CMobilTel, true, true, false, lbl_CMobileTel));
                csc.AddItem(new TzControlSettingsItem(lbl_CEMail.TextID, "CEMail", tb_CEMail, true, true, false, lbl_CEMail));
                csc.AddItem(new TzControlSettingsItem(line_CreditorSalutation.TextID, "CreditorSalutation", tb_CSalutation, true, true, false, line_CreditorSalutation));
                csc.AddItem(new TzControlSettingsItem(line_CreditorPayMethods.TextID, "CreditorPayMethods", grid_Creditor, true, true, false, line_CreditorPayMethods));

                csc.AddItem(new TzControlSettingsItem(btn_CreditorApply.TextID, "CreditorApply", btn_CreditorApply, true, true, true));
                csc.AddItem(new TzControlSettingsItem(btn_CreditorSave.TextID, "CreditorSave", btn_CreditorSave, true, true, true));
                csc.AddItem(new TzControlSettingsItem(btn_CreditorCancel.TextID, "CreditorCancel", btn_CreditorCancel, true, true, true));
                // The creditor block is the last case, so no return is needed after loading its
                // settings.
                csc.LoadConfig(TzClient.ClientConfig.CreditorControlSettings);
            }
        }

        //--------------------------------------------------------------------------------

        /// <summary>Saves the control settings.</summary>
        private void SaveControlSettings()
        {
            // With no client configuration there is nowhere to store the settings, so nothing is
            // saved.
            if (TzClient.ClientConfig == null) return;
            // The target property is chosen by the tab selected at the time of the call, the same
            // test LoadControlSettings uses to decide which controls go into csc. Both methods
            // must see the same tab for the saved settings to land under the matching property.
            if (tab_Control.SelectedTab == tab_Party)
            {
                // SaveConfig's result replaces the whole PartyControlSettings value rather than
                // merging into it.
                TzClient.ClientConfig.PartyControlSettings = csc.SaveConfig();
                return;
            }

            if (tab_Control.SelectedTab == tab_Debtor)
            {
                TzClient.ClientConfig.DebtorControlSettings = csc.SaveConfig();
                return;
            }

            // With any tab other than the three handled here selected, the method returns without
            // writing anything.
            if (tab_Control.SelectedTab == tab_Creditor)
            {
                TzClient.ClientConfig.CreditorControlSettings = csc.SaveConfig();
                return;
            }
        }

        #endregion Logic
    }
}
