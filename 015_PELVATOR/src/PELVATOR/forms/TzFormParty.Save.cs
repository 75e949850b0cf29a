/*
 * Copies the party form's edit controls into record objects, sends them to the client as update or
 * delete commands, and loads the server's returned rows back into those records. SaveParty,
 * SaveDebtor and SaveCreditor follow the same path: fill a main record and a contact-person
 * record, export both as data tables into a TzQuery, run it through client.ProcessQuery, and stop
 * at the first result other than None. On success they import the first row of each named result
 * table, lock that tab's fields, refresh the selected tab, and then auto-close or refresh caches.
 * Debtor and creditor records are linked to the party through m_PartyInfo.ID, so that record must
 * carry the party's ID before they run. The Check methods enable the save buttons, and
 * IsDiscardData asks before pending edits are dropped.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

using Application = System.Windows.Forms.Application;
using Task = System.Threading.Tasks.Task;


namespace PelvaTor;

public partial class TzFormParty
{

    #region Save

    /// <summary>
    /// Returns the command result. On success the party is saved, and formRole may then move the
    /// user on to the debtor or creditor tab instead of closing.
    /// </summary>
    public TzCommandError SaveParty()
    {
        // Runs before any field is copied, so whatever it leaves in edit_PartyNum is the partyNum
        // value sent below.
        CheckPartyNum();

        // With no selection, a fresh empty row supplies the ID, so the foreign keys below are
        // still filled.
        var attr = ce_PartyCountry.SelectedItem != null
            ? ce_PartyCountry.SelectedItem as TzCountryDataRow
            : new TzCountryDataRow();
        var attrLanguage = ce_PartyLanguage.SelectedItem != null
            ? ce_PartyLanguage.SelectedItem as TzLanguageDataRow
            : new TzLanguageDataRow();

        m_PartyInfo[TzPartyFilter.countryFID].Value = attr.ID;
        m_PartyInfo[TzPartyFilter.languageFID].Value = attrLanguage.ID;

        m_PartyInfo[TzPartyFilter.isPrivate].Value = chb_PartyPrivate.Checked;
        m_PartyInfo[TzPartyFilter.address].Value = tb_PartyAddress.Text.Trim();
        m_PartyInfo[TzPartyFilter.address2].Value = tb_PartyAddress2.Text.Trim();
        m_PartyInfo[TzPartyFilter.addressBlock].Value = tb_PartyAddressBlock.Text.Trim();
        m_PartyInfo[TzPartyFilter.city].Value = cb_PartyCity.Text.Trim();
        m_PartyInfo[TzPartyFilter.email].Value = tb_PartyEMail.Text.Trim();
        m_PartyInfo[TzPartyFilter.name].Value = tb_PartyName.Text.Trim();
        m_PartyInfo[TzPartyFilter.partyNum].Value = edit_PartyNum.IntValue;
        m_PartyInfo[TzPartyFilter.customNo].Value = tb_FreePartyNum.Text;
        m_PartyInfo[TzPartyFilter.remarks].Value = tb_PartyRemarks.Text.Trim();
        m_PartyInfo[TzPartyFilter.shortName].Value = tb_PartyShortName.Text.Trim();
        m_PartyInfo[TzPartyFilter.fax].Value = tb_PartyFax.Text.Trim();
        m_PartyInfo[TzPartyFilter.tel].Value = tb_PartyTel.Text.Trim();
        m_PartyInfo[TzPartyFilter.web].Value = tb_PartyWeb.Text.Trim();
        m_PartyInfo[TzPartyFilter.zipCode].Value = tb_PartyZIPCode.Text.Trim();

        m_PartyInfo[TzPartyFilter.line1].Value = tb_PartyLine1.Text.Trim();
        m_PartyInfo[TzPartyFilter.line2].Value = tb_PartyLine2.Text.Trim();

        m_PartyInfo[TzPartyFilter.identificationID].Value = tb_PartyUID.IntValue;

        m_PartyInfo[TzPartyFilter.lei].Value = tb_PartyLEI.Text.Trim();

        // The person row is linked to the party through m_PartyInfo.ID as it stands before the
        // save; the server's version of both rows is imported afterwards.
        m_PartyPersonInfo[TzPersonFilter.partyFID].Value = m_PartyInfo.ID;
        // The role is stored as its integer value, not as the enum.
        m_PartyPersonInfo[TzPersonFilter.role].Value = Convert.ToInt32(TzPersonRole.Person);
        m_PartyPersonInfo[TzPersonFilter.email].Value = tb_PEMail.Text.Trim();
        m_PartyPersonInfo[TzPersonFilter.firstName].Value = tb_PFirstName.Text.Trim();
        m_PartyPersonInfo[TzPersonFilter.jobTitle].Value = tb_PJobTitle.Text.Trim();
        m_PartyPersonInfo[TzPersonFilter.lastName].Value = tb_PLastName.Text.Trim();
        m_PartyPersonInfo[TzPersonFilter.middleName].Value = tb_PMiddleName.Text.Trim();
        m_PartyPersonInfo[TzPersonFilter.mobileTel].Value = tb_PMobileTel.Text.Trim();
        m_PartyPersonInfo[TzPersonFilter.salutation].Value = tb_PSalutation.Text.Trim();
        m_PartyPersonInfo[TzPersonFilter.tel].Value = tb_PTel.Text.Trim();
        m_PartyPersonInfo[TzPersonFilter.title].Value = cb_PTitle.Text.Trim();
        m_PartyPersonInfo[TzPersonFilter.titleSuffix].Value = tb_PTitleSuffix.Text.Trim();

        // The request carries two tables: the party first, then its contact person.
        using (var q = new TzQuery(this, TzCommand.UpdateParty))
        {
            var t = m_PartyInfo.ExportToDataTable();
            q.DS.Tables.Add(t);

            var p = m_PartyPersonInfo.ExportToDataTable();
            q.DS.Tables.Add(p);

            using (var q2 = client.ProcessQuery(q))
            {
                // Stored in the cmdResult field as well as returned, so the outcome of the last
                // command stays on the form.
                cmdResult = q2.Result;
                if (cmdResult != TzCommandError.None)
                {
                    // On failure the form stays in editing mode, and the records keep the values
                    // typed by the user rather than server data.
                    return cmdResult;
                }

                editing = false;

                // The reply must contain tables named "Party" and "PartyPerson" with at least one
                // row each, because Rows[0] throws on an empty table.
                t = q2.DS.Tables["Party"];
                p = q2.DS.Tables["PartyPerson"];

                var r = t.Rows[0];
                var r2 = p.Rows[0];

                // Importing replaces the submitted values with the server's, so IDs and the party
                // number assigned on save become visible. That number is shown again near the end
                // of this method.
                m_PartyInfo.Import(r);
                m_PartyPersonInfo.Import(r2);

                // The party fields are locked, but Cancel stays enabled. The debtor and creditor
                // checkboxes become usable now that the party row exists.
                PartyEnabled = false;
                btn_PartyCancel.Enabled = true;

                chb_Debtor.Enabled = true;
                chb_Creditor.Enabled = true;

                FillInfo(tab_Control.SelectedTab);

                if (formRole == TzPersonRole.Person)
                {
                    // Pending entries in values go to ProcessValues, scheduled on the UI
                    // synchronization context so that it runs on the UI thread after this handler
                    // returns. In that case the form is not auto-closed here.
                    if (values.Count > 0)
                    {
                        _ = Task.Factory.StartNew(ProcessValues, CancellationToken.None, TaskCreationOptions.None,
                            TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    else if (m_AutoClose)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
                else if (formRole == TzPersonRole.Debtor)
                {
                    // An existing debtor means the work is done and the form may close. Otherwise
                    // the user is taken to the debtor tab with the box ticked so that debtor data
                    // can be entered.
                    if (chb_Debtor.Checked)
                    {
                        if (m_AutoClose)
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                    }
                    else
                    {
                        // True only when values holds personRole equal to Debtor. For example,
                        // values {personRole: Debtor} gives true, while an empty values or
                        // personRole Creditor gives false.
                        var apply = values.Count > 0 && values.ContainsKey(PartyValue.personRole) &&
                                    (TzPersonRole)values[PartyValue.personRole] == TzPersonRole.Debtor;

                        // Auto-close is switched off so the form stays open for the debtor input
                        // that must follow.
                        m_AutoClose = false;
                        tab_Control.SelectedTab = tab_Debtor;
                        if (apply)
                        {
                            // The lock is held only while Checked changes, and only when apply is
                            // true, so code consulting m_LockCheckbox sees it engaged during this
                            // change.
                            m_LockCheckbox.Lock();
                        }

                        chb_Debtor.Checked = true;
                        if (apply)
                        {
                            m_LockCheckbox.Unlock();
                        }
                    }
                }
                else if (formRole == TzPersonRole.Creditor)
                {
                    if (chb_Creditor.Checked)
                    {
                        if (m_AutoClose)
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                    }
                    else
                    {
                        // Same test as the debtor branch, but true only for personRole equal to
                        // Creditor.
                        var apply = values.Count > 0 && values.ContainsKey(PartyValue.personRole) &&
                                    (TzPersonRole)values[PartyValue.personRole] == TzPersonRole.Creditor;

                        m_AutoClose = false;
                        tab_Control.SelectedTab = tab_Creditor;
                        if (apply)
                        {
                            m_LockCheckbox.Lock();
                        }

                        chb_Creditor.Checked = true;
                        if (apply)
                        {
                            m_LockCheckbox.Unlock();
                        }
                    }
                }

                // From here on the party counts as existing; New is re-enabled and the title
                // follows the saved short name.
                m_IsNewParty = false;
                btn_PartyNew.Enabled = true;
                Title = m_PartyInfo[TzPartyFilter.shortName].StringTrimValue;

                edit_PartyNum.IntValue = m_PartyInfo[TzPartyFilter.partyNum].IntValue;

                // Tells the client that its cached Party table needs reloading; the returned value
                // is discarded.
                _ = client.CacheNeedData(TzTable.Party);
            }
        }

        // Reached only on success, so cmdResult is None here, including after an auto-close.
        return cmdResult;
    }

    /// <summary>
    /// Writes the debtor record, its pay methods and its contact person in one UpdateDebtor
    /// command. Like SaveParty, it returns the first result other than None unchanged.
    /// </summary>
    public TzCommandError SaveDebtor()
    {
        // A blank TzPayTermInfo is the fallback when no terms are selected; CheckDebtor normally
        // keeps Save disabled in that case.
        var attr = new TzPayTermInfo();
        if (ce_DebtorTerms.SelectedItem != null)
        {
            attr = ce_DebtorTerms.SelectedItem as TzPayTermInfo;
        }

        var attrContraAccount = new TzDataRow(TzTable.Account);
        if (be_DebtorContraAccount.SelectedItem != null)
        {
            attrContraAccount = be_DebtorContraAccount.SelectedItem;
        }

        using (var q = new TzQuery(this, TzCommand.UpdateDebtor))
        {
            // The callback writes the default pay method's ID into m_DebtorInfo. That record is
            // exported further down, so the value set here is included in the request.
            q.DS.Tables.Add(grid_Debtor.GetPayMethods(def => { m_DebtorInfo[TzDebtorFilter.payMethodFID].Value = def.ID; }));

            m_DebtorInfo[TzDebtorFilter.partyFID].Value = m_PartyInfo.ID;
            m_DebtorInfo[TzDebtorFilter.contraAccountFID].Value = attrContraAccount.ID;
            m_DebtorInfo[TzDebtorFilter.paytermFID].Value = attr.ID.IntValue;
            m_DebtorInfo[TzDebtorFilter.creditline].Value = edit_DebtorCreditLine.DecimalValue;
            m_DebtorInfo[TzDebtorFilter.customNo].Value = tb_DebtorFree.Text.Trim();
            // Index 0 or -1 (no selection) stores 0; any other index stores the selected item
            // itself. For example, SelectedIndex 2 stores whatever object sits at position 2.
            m_DebtorInfo[TzDebtorFilter.lastDebtorReminderLevel].Value = cmb_ReminderLevel.SelectedIndex == 0 || cmb_ReminderLevel.SelectedIndex == -1 ? 0 : cmb_ReminderLevel.SelectedItem;
            m_DebtorInfo[TzDebtorFilter.noFee].Value = chb_DebtorNoReminderFee.Checked;
            m_DebtorInfo[TzDebtorFilter.noReminder].Value = chb_DebtorNoReminders.Checked;
            m_DebtorInfo[TzDebtorFilter.isInactive].Value = chb_IsDebtorInactiv.Checked;

            m_DebtorPersonInfo[TzPersonFilter.partyFID].Value = m_PartyInfo.ID;
            m_DebtorPersonInfo[TzPersonFilter.email].Value = tb_DEMail.Text.Trim();
            m_DebtorPersonInfo[TzPersonFilter.firstName].Value = tb_DFirstName.Text.Trim();
            m_DebtorPersonInfo[TzPersonFilter.lastName].Value = tb_DLastName.Text.Trim();
            m_DebtorPersonInfo[TzPersonFilter.middleName].Value = tb_DMiddleName.Text.Trim();
            m_DebtorPersonInfo[TzPersonFilter.mobileTel].Value = tb_DMobilTel.Text.Trim();
            m_DebtorPersonInfo[TzPersonFilter.role].Value = Convert.ToInt32(TzPersonRole.Debtor);
            m_DebtorPersonInfo[TzPersonFilter.salutation].Value = tb_DSalutation.Text.Trim();
            m_DebtorPersonInfo[TzPersonFilter.tel].Value = tb_DTel.Text.Trim();
            m_DebtorPersonInfo[TzPersonFilter.title].Value = cb_DTitle.Text.Trim();
            m_DebtorPersonInfo[TzPersonFilter.jobTitle].Value = tb_DJobTitle.Text.Trim();
            m_DebtorPersonInfo[TzPersonFilter.titleSuffix].Value = tb_DTitleSuffix.Text.Trim();

            // The request table order is pay methods, then debtor, then person.
            var t = m_DebtorInfo.ExportToDataTable();
            q.DS.Tables.Add(t);
            var p = m_DebtorPersonInfo.ExportToDataTable();
            q.DS.Tables.Add(p);

            using (var q2 = client.ProcessQuery(q))
            {
                cmdResult = q2.Result;
                if (cmdResult != TzCommandError.None)
                {
                    return cmdResult;
                }

                editing = false;

                // The reply must hold "Party", "Debtor" and "Person" tables, each with at least
                // one row. The party row is imported again as well.
                t = q2.DS.Tables["Party"];
                p = q2.DS.Tables["Debtor"];
                DataTable p2 = q2.DS.Tables["Person"];

                var r = t.Rows[0];
                var r2 = p.Rows[0];
                var r3 = p2.Rows[0];

                m_PartyInfo.Import(r);
                m_DebtorInfo.Import(r2);
                m_DebtorPersonInfo.Import(r3);

                DebtorEnabled = false;
                btn_DebtorCancel.Enabled = true;

                HaveDebtor = true;

                FillInfo(tab_Control.SelectedTab);

                // The inactive flag comes from the server's returned row, not from the checkbox,
                // and is passed to the cache refresh.
                bool inactive = m_DebtorInfo[TzDebtorFilter.isInactive].BooleanValue;

                client.RefreshPartyCache(inactive, m_PartyInfo, m_DebtorInfo);

                // Closing returns before m_IsNewDebtor is cleared.
                if (m_AutoClose)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return cmdResult;
                }

                m_IsNewDebtor = false;
            }
        }

        return cmdResult;
    }

    /// <summary>
    /// Sends DeleteDebtor with a single-row "Debtor" table carrying only partyFID.
    /// </summary>
    public void DeleteDebtor(int partyID)
    {
        using (var q = new TzQuery(this, TzCommand.DeleteDebtor))
        {
            var t = q.DS.Tables.Add("Debtor");

            _ = t.Columns.Add("partyFID", typeof(int));
            var r = t.NewRow();
            r["partyFID"] = partyID;
            t.Rows.Add(r);

            using (var q2 = client.ProcessQuery(q))
            {
                cmdResult = q2.Result;
                if (cmdResult != TzCommandError.None)
                {
                    return;
                }

                editing = false;

                HaveDebtor = false;
                DebtorEnabled = false;

                // True fills the same argument that SaveDebtor fills with the inactive flag.
                client.RefreshPartyCache(true, m_PartyInfo, m_DebtorInfo);

                if (m_AutoClose)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }

                // Marks the debtor as new again, so the tab can start over after the deletion.
                m_IsNewDebtor = true;
            }
        }
    }

    /// <summary>
    /// Checks the pay-method grid before anything is sent, then writes the creditor, its pay
    /// methods and its contact person in one UpdateCreditor command.
    /// </summary>
    public TzCommandError SaveCreditor()
    {
        var valid = true;
        var error = "";
        // A bank ID below 1 means no bank is set. That is rejected only for Transfer, DebitNote,
        // CreditNote and DirectDebit. Only the last failing row's name is kept: if rows A and B
        // both fail, the message names B.
        foreach (TzRow r in grid_Creditor.Rows)
        {
            var methodType = (TzPaymentType)((TzDataRow)r["payType"].Value)[TzPayTypeFilter.paymentType].IntValue;
            if (((TzDataRow)r["bank"].Value).ID < 1)
            {
                if (methodType == TzPaymentType.Transfer || methodType == TzPaymentType.DebitNote ||
                    methodType == TzPaymentType.CreditNote || methodType == TzPaymentType.DirectDebit)
                {
                    valid = false;
                    error = r["name"].StringTrimValue;
                }
            }
        }

        if (!valid)
        {
            _ = MessageBox.Show(TzLocalization.CreateText(27529,
                    "Payment method {0}: you must set bank for this payment type", error),
                TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Returned before any query is built, so no record is changed.
            return TzCommandError.MissingData;
        }

        // Same fallbacks as SaveDebtor: blank pay terms and a blank account row when nothing is
        // selected.
        var attr = new TzPayTermInfo();
        if (ce_CreditorTerms.SelectedItem != null)
        {
            attr = ce_CreditorTerms.SelectedItem as TzPayTermInfo;
        }

        var attrContraAccount = new TzDataRow(TzTable.Account);
        if (be_CreditorContraAccount.SelectedItem != null)
        {
            attrContraAccount = be_CreditorContraAccount.SelectedItem;
        }

        using (var q = new TzQuery(this, TzCommand.UpdateCreditor))
        {
            // As with debtors, the callback fills payMethodFID before the creditor record is
            // exported below.
            q.DS.Tables.Add(grid_Creditor.GetPayMethods(def => { m_CreditorInfo[TzCreditorFilter.payMethodFID].Value = def.ID; }));

            m_CreditorInfo[TzCreditorFilter.partyFID].Value = m_PartyInfo.ID;
            m_CreditorInfo[TzCreditorFilter.contraAccountFID].Value = attrContraAccount.ID;
            m_CreditorInfo[TzCreditorFilter.paytermFID].Value = attr.ID.IntValue;
            m_CreditorInfo[TzCreditorFilter.creditline].Value = edit_CreditorCreditLine.DecimalValue;
            m_CreditorInfo[TzCreditorFilter.customNo].Value = tb_CreditorFree.Text;
            m_CreditorInfo[TzCreditorFilter.vat].Value = tb_CreditorVATNumber.Text;
            m_CreditorInfo[TzCreditorFilter.ourCustomNo].Value = tb_CreditorOurCustomNum.Text;
            m_CreditorInfo[TzCreditorFilter.isInactive].Value = chb_IsCreditorInactiv.Checked;
            m_CreditorInfo[TzCreditorFilter.noDefaultVAT].Value = chb_NoDefaultVAT.Checked;
            m_CreditorInfo[TzCreditorFilter.noPaymentRun].Value = chb_NoPaymentRun.Checked;
            m_CreditorInfo[TzCreditorFilter.billerID].Value = tb_CreditorBillerID.Text;

            m_CreditorPersonInfo[TzPersonFilter.partyFID].Value = m_PartyInfo.ID;
            m_CreditorPersonInfo[TzPersonFilter.role].Value = Convert.ToInt32(TzPersonRole.Creditor);
            m_CreditorPersonInfo[TzPersonFilter.email].Value = tb_CEMail.Text;
            m_CreditorPersonInfo[TzPersonFilter.firstName].Value = tb_CFirstName.Text;
            m_CreditorPersonInfo[TzPersonFilter.lastName].Value = tb_CLastName.Text;
            m_CreditorPersonInfo[TzPersonFilter.middleName].Value = tb_CMiddleName.Text;
            m_CreditorPersonInfo[TzPersonFilter.mobileTel].Value = tb_CMobilTel.Text;
            m_CreditorPersonInfo[TzPersonFilter.salutation].Value = tb_CSalutation.Text;
            m_CreditorPersonInfo[TzPersonFilter.tel].Value = tb_CTel.Text;
            m_CreditorPersonInfo[TzPersonFilter.title].Value = cb_CTitle.Text;
            m_CreditorPersonInfo[TzPersonFilter.jobTitle].Value = tb_CJobTitle.Text;
            m_CreditorPersonInfo[TzPersonFilter.titleSuffix].Value = tb_CTitleSuffix.Text;

            var t = m_CreditorInfo.ExportToDataTable();
            q.DS.Tables.Add(t);

            var p = m_CreditorPersonInfo.ExportToDataTable();
            q.DS.Tables.Add(p);

            using (var q2 = client.ProcessQuery(q))
            {
                cmdResult = q2.Result;
                if (cmdResult != TzCommandError.None)
                {
                    return cmdResult;
                }

                editing = false;

                // The reply must hold "Party", "Creditor" and "Person" tables, each with at least
                // one row.
                t = q2.DS.Tables["Party"];
                p = q2.DS.Tables["Creditor"];
                DataTable p2 = q2.DS.Tables["Person"];

                var r = t.Rows[0];
                var r2 = p.Rows[0];
                var r3 = p2.Rows[0];

                m_PartyInfo.Import(r);
                m_CreditorInfo.Import(r2);
                m_CreditorPersonInfo.Import(r3);

                CreditorEnabled = false;
                btn_CreditorCancel.Enabled = true;

                HaveCreditor = true;

                FillInfo(tab_Control.SelectedTab);

                bool inactive = m_CreditorInfo[TzCreditorFilter.isInactive].BooleanValue;

                // Null fills the debtor slot; the creditor record is passed in the fourth
                // position.
                client.RefreshPartyCache(inactive, m_PartyInfo, null, m_CreditorInfo);

                if (m_AutoClose)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return cmdResult;
                }

                m_IsNewCreditor = false;
            }
        }

        return cmdResult;
    }

    /// <summary>
    /// Sends DeleteCreditor with a single-row "Creditor" table carrying only partyFID, then mirrors
    /// DeleteDebtor's handling of the result.
    /// </summary>
    public void DeleteCreditor(int partyID)
    {
        using (var q = new TzQuery(this, TzCommand.DeleteCreditor))
        {
            var t = q.DS.Tables.Add("Creditor");

            _ = t.Columns.Add("partyFID", typeof(int));
            var r = t.NewRow();
            r["partyFID"] = partyID;
            t.Rows.Add(r);

            using (var q2 = client.ProcessQuery(q))
            {
                cmdResult = q2.Result;
                if (cmdResult != TzCommandError.None)
                {
                    return;
                }

                editing = false;

                HaveCreditor = false;
                CreditorEnabled = false;

                // True fills the inactive slot, and null the debtor slot, as in SaveCreditor's
                // call.
                client.RefreshPartyCache(true, m_PartyInfo, null, m_CreditorInfo);

                if (m_AutoClose)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }

                m_IsNewCreditor = true;
            }
        }
    }

    /// <summary>
    /// True selects the debtor details tab and false the creditor details tab.
    /// </summary>
    public void SelectStatisticsTab(bool isDebtor)
    {
        if (isDebtor)
        {
            tab_Control.SelectedTab = tab_DebtorDetails;
        }
        else
        {
            tab_Control.SelectedTab = tab_CreditorDetails;
        }
    }

    /// <summary>
    /// Short name and name are both required; text that is only whitespace counts as empty. Each
    /// missing field turns its label red, and Apply and Save are enabled only when both are filled.
    /// </summary>
    private void CheckParty()
    {
        var valid = true;

        if (tb_PartyShortName.Text.Trim() == string.Empty)
        {
            valid = false;
            lbl_PartyShortName.ForeColor = Color.Red;
        }
        else
        {
            lbl_PartyShortName.ForeColor = SystemColors.ControlText;
        }

        if (tb_PartyName.Text.Trim() == string.Empty)
        {
            valid = false;
            lbl_PartyName.ForeColor = Color.Red;
        }
        else
        {
            lbl_PartyName.ForeColor = SystemColors.ControlText;
        }

        btn_PartyApply.Enabled = valid;
        btn_PartySave.Enabled = valid;
    }

    /// <summary>
    /// The only debtor requirement checked is a selected payment term; it drives both Apply and
    /// Save.
    /// </summary>
    private void CheckDebtor()
    {
        var valid = true;

        if (ce_DebtorTerms.SelectedItem == null)
        {
            valid = false;
        }

        btn_DebtorApply.Enabled = valid;
        btn_DebtorSave.Enabled = valid;
    }

    /// <summary>
    /// Mirrors CheckDebtor for the creditor tab's payment term.
    /// </summary>
    private void CheckCreditor()
    {
        var valid = true;

        if (ce_CreditorTerms.SelectedItem == null)
        {
            valid = false;
        }

        btn_CreditorApply.Enabled = valid;
        btn_CreditorSave.Enabled = valid;
    }

    /// <summary>
    /// With no caption control nothing changes. An empty Title shows only the caption; otherwise
    /// Title "X1" gives "X1 - " followed by the caption text.
    /// </summary>
    private void UpdateCaption()
    {
        if (loc_Caption == null)
        {
            return;
        }

        if (Title == "")
        {
            Text = loc_Caption.Text;
        }
        else
        {
            Text = Title + " - " + loc_Caption.Text;
        }
    }

    /// <summary>
    /// Returns true when the caller may go on. A hidden form returns true without asking. A prompt
    /// appears only when the selected tab is party, debtor or creditor and that tab's Cancel button
    /// is enabled.
    /// </summary>
    private bool IsDiscardData(bool close)
    {
        var result = true;

        if (Visible)
        {
            if (tab_Control.SelectedTab == tab_Party && btn_PartyCancel.Enabled ||
                tab_Control.SelectedTab == tab_Debtor && btn_DebtorCancel.Enabled ||
                tab_Control.SelectedTab == tab_Creditor && btn_CreditorCancel.Enabled)
            {
                // Brings the form to the front so the question is shown over it.
                Activate();
                if (MessageBox.Show(TzLocalization.CreateText(27518, "Discard Data?"),
                        TzLocalization.CreateText(27519, "Discarding Data ..."),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    // The user chose Cancel, so the caller must keep the data. The form is
                    // repainted below before returning false.
                    result = false;
                }
                else
                {
                    if (close)
                    {
                        // lockCloseDialog is held for the whole Close call, with DialogResult set
                        // to Cancel first.
                        lockCloseDialog.Lock();
                        DialogResult = DialogResult.Cancel;
                        Close();
                        lockCloseDialog.Unlock();
                    }

                    // Returns early, skipping the Refresh that follows the Cancel choice.
                    return result;
                }

                Refresh();
            }
        }

        return result;
    }

    #endregion Save

}
