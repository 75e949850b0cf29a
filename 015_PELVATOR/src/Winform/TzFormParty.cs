/*
 * Drives the creditor tab of the party form and a few form-wide events: it mirrors the chosen
 * contra account's name and balance, applies, saves or cancels creditor edits, and closes the form
 * when the client changes or the shown party is deleted. The fields editing, m_AutoClose and the
 * lock objects are shared between handlers. While a lock is held, the change handlers skip their
 * work. The editing flag decides whether Cancel closes the form or asks about discarding.
 */
#region

using System;
using System.Windows.Forms;
using PelvaTor.Classes;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
    public partial class TzFormParty : TzFormModify
    {
        #region controls events

        private void be_CreditorContraAccount_SelectedItemChanged(object sender, EventArgs e)
        {
            TzDataRow aAccountRow;

            // With no selection, a fresh Account row is read instead, so the name and balance
            // fields are still refreshed rather than left showing the previous account.
            if (be_CreditorContraAccount.SelectedItem != null)
                aAccountRow = be_CreditorContraAccount.SelectedItem;
            else
                aAccountRow = new TzDataRow(TzTable.Account);

            tb_CreditorAccountName.Text = aAccountRow[TzAccountFrnFilter.RC_Name].StringTrimValue;

            // A debit-flagged account shows its debit balance; any other account shows its credit
            // balance.
            de_CreditorAccountBalance.Text = TzFormat.ConvertCurrencyToString(
                aAccountRow[TzAccountFrnFilter.RC_IsDebet].BooleanValue
                    ? aAccountRow[TzAccountFrnFilter.RC_DebetBalance].DecimalValue
                    : aAccountRow[TzAccountFrnFilter.RC_CreditBalance].DecimalValue);
        }

        private void btn_CreditorApply_Click(object sender, EventArgs e)
        {
            m_AutoClose = false;

            // Apply keeps the form open. A checked box saves the creditor. An unchecked box on a
            // party still stored as creditor deletes that record. Otherwise, any earlier command
            // error is reset.
            if (chb_Creditor.Checked)
                SaveCreditor();
            else if (m_PartyInfo[TzPartyFrnFilter.RC_IsCreditor].BooleanValue)
                DeleteCreditor(m_PartyInfo.ID);
            else if (cmdResult != TzCommandError.None)
                cmdResult = TzCommandError.None;
        }

        private void btn_CreditorSave_Click(object sender, EventArgs e)
        {
            // Resetting DialogResult stops the button from closing the dialog by itself.
            DialogResult = DialogResult.None;
            m_AutoClose = true;

            // For the save path, m_AutoClose stays true only when SaveCreditor returns
            // TzCommandError.None. The delete path leaves it true.
            if (chb_Creditor.Checked)
                m_AutoClose = SaveCreditor() == TzCommandError.None;
            else
                DeleteCreditor(m_PartyInfo.ID);
        }

        private void btn_CreditorCancel_Click(object sender, EventArgs e)
        {
            // With no pending edits, Cancel simply closes the dialog; otherwise IsDiscardData
            // handles the unsaved changes.
            if (!editing)
            {
                DialogResult = DialogResult.Cancel;
                Close();

                return;
            }

            IsDiscardData(true);
        }

        private void chb_Creditor_CheckedChanged(object sender, EventArgs e)
        {
            panel_CreditorControls.Visible = chb_Creditor.Checked;

            // The panel's visibility always follows the checkbox, but the rest is skipped while
            // the checkbox is locked or the grid reports IsAfterPressPayslipKey.
            if (grid_Creditor.IsAfterPressPayslipKey || m_LockCheckbox.Locked)
                return;

            if (chb_Creditor.Checked)
            {
                // A new creditor with an empty grid gets one row raised.
                if (m_IsNewCreditor && grid_Creditor.RowsCount == 0)
                {
                    grid_Creditor.RaiseNewRow();
                    grid_Creditor.AutoCreated = false;
                }

                // The VAT number is prefilled from the party UID only when the creditor controls
                // are unlocked and the UID is not empty.
                if (m_LockCreditorControls.Unlocked && !string.IsNullOrEmpty(tb_PartyUID.Text))
                {
                    tb_CreditorVATNumber.Text =
                        CompanySettingsHelper.GenerateVATNumber(
                            new PelvaTor.Classes.CompanySettings {UID = tb_PartyUID.Text});
                }
            }

            if (panel_CreditorControls.Visible)
                edit_CreditorCreditLine.Focus();
        }

        private void CreditorControls_OnChanged(object sender, EventArgs e)
        {
            if (m_LockCreditorControls.Locked)
                return;

            // Unchecking a creditor that was never stored leaves nothing to save, so the save
            // buttons are disabled and editing is cleared. Any other change revalidates through
            // CheckCreditor and marks the form as edited.
            if (sender == chb_Creditor && !chb_Creditor.Checked && m_IsNewCreditor)
            {
                btn_CreditorApply.Enabled = false;
                btn_CreditorSave.Enabled = false;
                editing = false;
            }

            else
            {
                CheckCreditor();
                editing = true;
                btn_CreditorCancel.Enabled = true;
            }
        }

        private void btn_PartyProducts_Click(object sender, EventArgs e) { }

        private void mi_PartyProducts_Click(object sender, EventArgs e)
        {
            using (TzFormPartyProduct form = new TzFormPartyProduct())
            {
                form.FillData(m_PartyInfo.ID, cache.DS.Tables["Account"], null);
                form.ShowDialog(this);
            }
        }

        private void tb_FreePartyNum_Enter(object sender, EventArgs e) { }

        private void tb_CreditorBillerID_Enter(object sender, EventArgs e)
        {
            infoProvider.SetError(tb_CreditorBillerID, null);
        }

        private void TzClient_BeforeChangeClient(object sender, EventArgs e)
        {
            Close();
        }

        private void TzClient_FiscalYearChanged(object sender, EventArgs e)
        {
            // Statistics are refreshed only while a details tab is shown. The argument is true for
            // the debtor tab and false for the creditor tab.
            if ((tab_Control.SelectedTab == tab_CreditorDetails) || (tab_Control.SelectedTab == tab_DebtorDetails))
                GetStatistics(tab_Control.SelectedTab == tab_DebtorDetails);
        }

        private void manager_OnDeleteParty(TzQuery query)
        {
            var table = new TzDataTable(TzTable.Party, query.DS);

            // The form closes as cancelled if any deleted row carries the ID of the party being
            // shown. lockCloseDialog is held while it closes.
            foreach (TzDataRow item in table.Rows)
                if (m_PartyInfo.ID == item.ID)
                {
                    lockCloseDialog.Lock();
                    DialogResult = DialogResult.Cancel;
                    Close();
                    lockCloseDialog.Unlock();
                    return;
                }
        }
        #endregion
    }
}
