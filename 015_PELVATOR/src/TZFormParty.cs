/*
 * Loads one party from the server into this editing form and fills its party, debtor and creditor
 * tabs from the reply. GetPartyAsync locks the control groups and sends a GetParty query holding
 * the party ID and a flag that asks for lookup data only on the first load. If the reply is Ok, it
 * merges the reply into the cache and fills combos, text boxes, grids and print menus, using
 * defaults for a new party, debtor or creditor. Whatever the result, it then unlocks the controls,
 * refreshes the selected tab and checks its grid. Finally, through ExecuteAction, it processes any
 * queued values and invokes the caller's callback.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzFormParty : TzFormModify
    {
        /// <summary>
        /// Get party information
        /// </summary>
        public async Task GetPartyAsync(int partyID, Action<TzFormParty> AfterGetParty = null)
        {
            // Clears any error mark left on the biller ID box by an earlier load or edit, so a
            // fresh load starts without a stale warning.
            infoProvider.SetError(tb_CreditorBillerID, null);
            // The four locks stay held while values are pushed into the controls and are released
            // together after the query, on both success and failure. Change handlers that honour
            // these locks therefore do not treat loaded values as user edits.
            m_LockPartyControls.Lock();
            m_LockDebtorControls.Lock();
            m_LockCreditorControls.Lock();
            m_LockTabControl.Lock();
            // The creditor VAT box is emptied before the query, so a load that does not return Ok
            // leaves it blank instead of showing the previous party's value. On success it is set
            // again from the creditor record.
            tb_CreditorVATNumber.Text = string.Empty;
            using (var sendQuery = new TzQuery(this, TzCommand.GetParty))
            {
                // The request carries two one-row tables: "Party" with the requested ID and
                // "Settings" with the withAdditionalData flag.
                var tbQueryParty = sendQuery.DS.Tables.Add("Party");
                tbQueryParty.Columns.Add("partyID", typeof(int));
                var queryRow = tbQueryParty.NewRow();
                queryRow["partyID"] = partyID;
                tbQueryParty.Rows.Add(queryRow);
                var tbQuerySettings = sendQuery.DS.Tables.Add("Settings");
                tbQuerySettings.Columns.Add("withAdditionalData", typeof(bool));
                queryRow = tbQuerySettings.NewRow();
                // m_firstTime is true only until the first successful load finishes, so the extra
                // lookup data is requested once per form instance.
                queryRow["withAdditionalData"] = m_firstTime;
                tbQuerySettings.Rows.Add(queryRow);
                // The form awaits the reply here, so the form can be closed or disposed before the
                // code below runs.
                using (var answerQuery = await ((TzBaseClientManager)client).TaskQuery(sendQuery))
                {
                    // The result code is kept in the cmdResult field so callers can see whether
                    // the load worked. Every step inside the following if runs only for Ok.
                    cmdResult = answerQuery.Result;
                    if (cmdResult == TzCommandError.Ok)
                    {
                        var ans = answerQuery.DS;

                        // UpdateCache merges the reply into the cache, and all tables below are
                        // read from cache.DS, not from the reply. Lookup tables such as Country,
                        // Language or PayTerm are asked for only on the first load, so later loads
                        // rely on the cache still holding them.
                        UpdateCache(ans);

                        var tbInfoParty = cache.DS.Tables["Party"];
                        var tbPartyPerson = cache.DS.Tables["PartyPerson"];

                        var tbInfoDebtor = cache.DS.Tables["Debtor"];
                        var tbInfoDebtorPerson = cache.DS.Tables["DebtorPerson"];
                        var tbCreditor = cache.DS.Tables["Creditor"];
                        var tbCreditorPerson = cache.DS.Tables["CreditorPerson"];
                        var tbPayMethod = cache.DS.Tables["PayMethod"];

                        var tbIsDefault = cache.DS.Tables["IsDefault"];
                        var tbPayType = cache.DS.Tables["PayType"];

                        var tbPayTerm = cache.DS.Tables["PayTerm"];

                        var tbAccount = cache.DS.Tables["Account"];
                        var tbBank = cache.DS.Tables["Bank"];
                        var tbBankAccount = cache.DS.Tables["BankAccount"];

                        var tbCountry = cache.DS.Tables["Country"];
                        var tbLanguage = cache.DS.Tables["Language"];
                        var tbReminderFee = cache.DS.Tables["ReminderFee"];


                        // The first row of the IsDefault table supplies the fallback IDs and the
                        // party number used when no party, debtor or creditor record exists yet.
                        var defaults = new TzDataRow(tbIsDefault.Rows[0]);
                        var defCountryID = defaults[TzIsDefaultFilter.CountryID].IntValue;
                        var defLanguageID = defaults[TzIsDefaultFilter.LanguageID].IntValue;
                        var defPartyNum = defaults[TzIsDefaultFilter.PartyNum].IntValue;
                        var defPaymethodID = defaults[TzIsDefaultFilter.PayMethodID].IntValue;
                        var defDebtorTermsID = defaults[TzIsDefaultFilter.DebtorPayTermID].IntValue;
                        var defDebtorTypeID = defaults[TzIsDefaultFilter.PayTypeID].IntValue;
                        var defDebtorAccountID = defaults[TzIsDefaultFilter.DebtorAccountID].IntValue;
                        var defCreditorPaymethodID = defaults[TzIsDefaultFilter.CreditorPayMethodID].IntValue;
                        var defCreditorTermsID = defaults[TzIsDefaultFilter.CreditorPayTermID].IntValue;
                        var defCreditorTypeID = defaults[TzIsDefaultFilter.PayTypeID].IntValue;
                        var defCreditorAccountID = defaults[TzIsDefaultFilter.CreditorAccountID].IntValue;

                        var tbReport = cache.DS.Tables["Report"];
                        // Both print menus are rebuilt on every load. If the cache has no Report
                        // table, both menus stay empty.
                        btn_PrintDebtor.Items.Clear();
                        btn_PrintCreditor.Items.Clear();
                        if (tbReport != null)
                        {
                            foreach (DataRow dr in tbReport.Rows)
                            {
                                TzReportInfo info = new TzReportInfo();
                                info.Import(tbReport, dr);
                                int reportType = info["reportType"].IntValue;
                                ToolStripMenuItem item = new ToolStripMenuItem(info["name"].StringTrimValue);
                                item.Tag = info;
                                // Only reports of type OpenItemsCreditor go to the creditor print
                                // button, and every other report type goes to the debtor button.
                                // Each menu item keeps its TzReportInfo in Tag for the click
                                // handler.
                                if (reportType == (int)TzReportType.OpenItemsCreditor)
                                    btn_PrintCreditor.Items.Add(item);
                                else
                                    btn_PrintDebtor.Items.Add(item);
                            }
                        }

                        // The ID returned by the server replaces the requested one. A value of -1
                        // marks a party that does not exist yet, which sets m_IsNewParty.
                        partyID = (int)tbInfoParty.Rows[0]["partyID"];
                        m_IsNewParty = partyID == -1;

                        // A new party cannot spawn another new party from here. The button's final
                        // state is set again at the end of a successful load.
                        btn_PartyNew.Enabled = !m_IsNewParty;
                        if (m_IsNewParty)
                        {
                            // Debtor and creditor roles cannot be switched on before the party
                            // itself has been saved. Both checkboxes are set once more further
                            // down, from the debtor and creditor records.
                            chb_Creditor.Enabled = false;
                            chb_Debtor.Enabled = false;
                        }
                        else
                        {
                            chb_Creditor.Enabled = true;
                            chb_Debtor.Enabled = true;
                        }

                        if (m_IsNewParty)
                        {
                            // A new party gets empty records of the matching table layout in place
                            // of imported rows. These empty records then provide the blank or
                            // default values read further down.
                            m_PartyInfo = new TzDataRow(TzTable.Party);
                            m_PartyPersonInfo = new TzDataRow(TzTable.PartyPerson);
                            Title = "";
                        }
                        else
                        {
                            var drInfoParty = tbInfoParty.Rows[0];
                            var drInfoPartyPerson = tbPartyPerson.Rows[0];

                            // The existing record objects are refilled in place from the first row
                            // of each cached table. This assumes PartyPerson holds a row whenever
                            // the party exists.
                            m_PartyInfo.Import(drInfoParty, false);
                            m_PartyPersonInfo.Import(drInfoPartyPerson, false);
                            Title = m_PartyInfo[TzPartyFilter.Description].StringTrimValue;
                        }

                        // The HaveDebtor and HaveCreditor flags of the party decide whether the
                        // debtor and creditor sections start from empty records or from the cached
                        // rows.
                        m_IsNewDebtor = !m_PartyInfo[TzPartyFrnFilter.HaveDebtor].BooleanValue;
                        m_IsNewCreditor = !m_PartyInfo[TzPartyFrnFilter.HaveCreditor].BooleanValue;

                        HaveDebtor = !m_IsNewDebtor;
                        HaveCreditor = !m_IsNewCreditor;

                        // ////////////////////
                        // ///  Die Partydaten laden
                        // //////////////////////

                        ce_PartyCountry.AutoCompleteCustomSource = new AutoCompleteStringCollection();
                        // Index 0 is always an empty country entry, so a party whose country ID
                        // matches no row shows a blank selection rather than an arbitrary country.
                        ce_PartyCountry.Items.Clear();
                        ce_PartyCountry.Items.Add(new TzCountryDataRow());
                        ce_PartyCountry.SelectedIndex = 0;
                        foreach (DataRow dr in tbCountry.Rows)
                        {
                            var zdr = new TzCountryDataRow();
                            zdr.Import(dr, false);
                            ce_PartyCountry.AutoCompleteCustomSource.Add(zdr.ToString());
                            int item = ce_PartyCountry.Items.Add(zdr);
                            if (m_IsNewParty)
                            {
                                if (zdr.ID == defCountryID)
                                {
                                    ce_PartyCountry.SelectedIndex = item;
                                    // For a new party the default country also fills
                                    // tb_PartyCountry from column 3 of the selected country row.
                                    tb_PartyCountry.Text = (string)zdr[3];
                                }
                            }
                            else
                            {
                                if (zdr.ID == m_PartyInfo[TzPartyFilter.CountryID].IntValue)
                                    ce_PartyCountry.SelectedIndex = item;
                            }
                        }

                        ce_PartyLanguage.AutoCompleteCustomSource = new AutoCompleteStringCollection();
                        ce_PartyLanguage.Items.Clear();
                        // Same scheme as the country combo: an empty first entry, then one entry
                        // per language. The default language is selected for a new party,
                        // otherwise the stored one, and with no match the empty entry stays
                        // selected.
                        ce_PartyLanguage.Items.Add(new TzLanguageDataRow());
                        ce_PartyLanguage.SelectedIndex = 0;
                        foreach (DataRow dr in tbLanguage.Rows)
                        {
                            var zdr = new TzLanguageDataRow();
                            zdr.Import(dr, false);
                            ce_PartyLanguage.AutoCompleteCustomSource.Add(zdr.ToString());
                            int item = ce_PartyLanguage.Items.Add(zdr);
                            if (m_IsNewParty)
                            {
                                if (zdr.ID == defLanguageID)
                                    ce_PartyLanguage.SelectedIndex = item;
                            }
                            else
                            {
                                if (zdr.ID == m_PartyInfo[TzPartyFilter.LanguageID].IntValue)
                                    ce_PartyLanguage.SelectedIndex = item;
                            }
                        }

                        // A new party shows the server's suggested next party number from the
                        // defaults row. An existing party shows its own stored number.
                        if (m_IsNewParty)
                            edit_PartyNum.IntValue = defPartyNum;
                        else
                            edit_PartyNum.IntValue = m_PartyInfo[TzPartyFilter.PartyNum].IntValue;

                        tb_FreePartyNum.Text = m_PartyInfo[TzPartyFilter.UserDefinedPartyNum].StringTrimValue;
                        chb_PartyPrivate.Checked = m_PartyInfo[TzPartyFilter.IsPrivateAccount].BooleanValue;
                        tb_PartyShortName.Text = m_PartyInfo[TzPartyFilter.Description].StringTrimValue;
                        tb_PartyName.Text = m_PartyInfo[TzPartyFilter.PartyName].StringTrimValue;
                        tb_PartyRemarks.Text = m_PartyInfo[TzPartyFilter.Comment].StringTrimValue;
                        // The ZIP code is written while m_LockZIP is held, so code guarded by that
                        // lock sees it as loaded data. The city is then set from the stored record
                        // instead of being derived.
                        m_LockZIP.Lock();
                        tb_PartyZIPCode.Text = m_PartyInfo[TzPartyFilter.ZIPCode].StringTrimValue;
                        m_LockZIP.Unlock();
                        cb_PartyCity.Text = m_PartyInfo[TzPartyFilter.City].StringTrimValue;
                        tb_PartyTel.Text = m_PartyInfo[TzPartyFilter.Telephone].StringTrimValue;
                        tb_PartyFax.Text = m_PartyInfo[TzPartyFilter.Fax].StringTrimValue;
                        tb_PartyEMail.Text = m_PartyInfo[TzPartyFilter.EMail].StringTrimValue;
                        tb_PartyWeb.Text = m_PartyInfo[TzPartyFilter.HomePage].StringTrimValue;
                        tb_PartyAddress.Text = m_PartyInfo[TzPartyFilter.Street].StringTrimValue;
                        tb_PartyAddress2.Text = m_PartyInfo[TzPartyFilter.Street2].StringTrimValue;
                        tb_PartyAddressBlock.Text = m_PartyInfo[TzPartyFilter.PostalAddress].StringTrimValue;
                        tb_PartyLine1.Text = m_PartyInfo[TzPartyFilter.PostalLine1].StringTrimValue;
                        tb_PartyLine2.Text = m_PartyInfo[TzPartyFilter.PostalLine2].StringTrimValue;
                        // A VAT number whose integer value is zero or less is shown as an empty
                        // box. For example, a stored "0" appears blank.
                        tb_PartyUID.Text = m_PartyInfo[TzPartyFilter.VATNumber].IntValue <= 0 ? string.Empty : m_PartyInfo[TzPartyFilter.VATNumber].StringTrimValue;
                        tb_PartyLEI.Text = m_PartyInfo[TzPartyFilter.LegalEntityIdentifier].StringTrimValue;

                        // The party's contact person comes from m_PartyPersonInfo, which is an
                        // empty record for a new party, so all these boxes come out empty.
                        cb_PTitle.Text = m_PartyPersonInfo[TzPersonFilter.TitlePre].StringTrimValue;
                        tb_PEMail.Text = m_PartyPersonInfo[TzPersonFilter.EMail].StringTrimValue;
                        tb_PFirstName.Text = m_PartyPersonInfo[TzPersonFilter.FirstName].StringTrimValue;
                        tb_PLastName.Text = m_PartyPersonInfo[TzPersonFilter.LastName].StringTrimValue;
                        tb_PMiddleName.Text =
                            m_PartyPersonInfo[TzPersonFilter.MiddleName].StringTrimValue;
                        tb_PMobileTel.Text = m_PartyPersonInfo[TzPersonFilter.MobileTelephone].StringTrimValue;
                        tb_PSalutation.Text = m_PartyPersonInfo[TzPersonFilter.Salutation].StringTrimValue;
                        tb_PTel.Text = m_PartyPersonInfo[TzPersonFilter.Telephone].StringTrimValue;
                        tb_PJobTitle.Text = m_PartyPersonInfo[TzPersonFilter.JobTitle].StringTrimValue;
                        tb_PTitleSuffix.Text = m_PartyPersonInfo[TzPersonFilter.TitlePost].StringTrimValue;

                        // AutoCreated tells the debtor grid whether its data belongs to a debtor
                        // that is not stored yet (true) or to an existing one (false).
                        if (m_IsNewDebtor)
                        {
                            grid_Debtor.AutoCreated = true;
                            m_DebtorInfo = new TzDataRow(TzTable.Debtor);
                            m_DebtorPersonInfo = new TzDataRow(TzTable.PartyPerson);
                        }
                        else
                        {
                            grid_Debtor.AutoCreated = false;
                            var drInfoDebtor = tbInfoDebtor.Rows[0];
                            var drInfoDebtorPerson = tbInfoDebtorPerson.Rows[0];
                            m_DebtorInfo.Import(drInfoDebtor, false);
                            m_DebtorPersonInfo.Import(drInfoDebtorPerson, false);
                        }

                        // The same PayTerm table fills both the debtor and creditor term combos. A
                        // new debtor preselects the default debtor term, and an existing one
                        // preselects its stored term. If no ID matches, the freshly cleared combo
                        // is left with no selection.
                        ce_DebtorTerms.Items.Clear();
                        foreach (DataRow dr in tbPayTerm.Rows)
                        {
                            TzPayTermInfo payTermInfo = new TzPayTermInfo();
                            payTermInfo.Import(tbPayTerm, dr);
                            ce_DebtorTerms.Items.Add(payTermInfo);
                            if (m_IsNewDebtor && payTermInfo.ID.IntValue == defDebtorTermsID)
                            {
                                ce_DebtorTerms.SelectedItem = payTermInfo;
                            }
                            else if (!m_IsNewDebtor && payTermInfo.ID.IntValue == m_DebtorInfo[TzDebtorFilter.PayTermID].IntValue)
                                ce_DebtorTerms.SelectedIndex =
                                    ce_DebtorTerms.Items.IndexOf(payTermInfo);
                        }

                        // The contra account picker gets the whole Account table and then selects
                        // by ID. For a new debtor, the ID comes from the empty debtor record.
                        be_DebtorContraAccount.DataTable = tbAccount;
                        be_DebtorContraAccount.SelectedID =
                            m_DebtorInfo[TzDebtorFilter.AccountID].IntValue;

                        tb_DEMail.Text = m_DebtorPersonInfo[TzPersonFilter.EMail].StringTrimValue;
                        tb_DFirstName.Text =
                            m_DebtorPersonInfo[TzPersonFilter.FirstName].StringTrimValue;
                        tb_DJobTitle.Text = m_DebtorPersonInfo[TzPersonFilter.JobTitle].StringTrimValue;
                        tb_DLastName.Text = m_DebtorPersonInfo[TzPersonFilter.LastName].StringTrimValue;
                        tb_DMiddleName.Text =
                            m_DebtorPersonInfo[TzPersonFilter.MiddleName].StringTrimValue;
                        tb_DMobilTel.Text =
                            m_DebtorPersonInfo[TzPersonFilter.MobileTelephone].StringTrimValue;
                        tb_DTitleSuffix.Text =
                            m_DebtorPersonInfo[TzPersonFilter.TitlePost].StringTrimValue;
                        tb_DTel.Text = m_DebtorPersonInfo[TzPersonFilter.Telephone].StringTrimValue;
                        tb_DSalutation.Text = m_DebtorPersonInfo[TzPersonFilter.Salutation].StringTrimValue;
                        cb_DTitle.Text = m_DebtorPersonInfo[TzPersonFilter.TitlePre].StringTrimValue;
                        // The credit limit is copied as a decimal, not as text, so the edit
                        // control applies its own number formatting.
                        edit_DebtorCreditLine.DecimalValue = m_DebtorInfo[TzDebtorFilter.CreditLimit].DecimalValue;
                        tb_DebtorFree.Text = m_DebtorInfo[TzDebtorFilter.UserDefinedDebtorNum].StringTrimValue;
                        chb_DebtorNoReminderFee.Checked = m_DebtorInfo[TzDebtorFilter.NoReminderFee].BooleanValue;
                        chb_DebtorNoReminders.Checked = m_DebtorInfo[TzDebtorFilter.NoReminders].BooleanValue;
                        chb_IsDebtorInactiv.Checked = m_DebtorInfo[TzDebtorFilter.IsInactive].BooleanValue;
                        cmb_ReminderLevel.Items.Clear();
                        // The first reminder entry is a localized "not set" text, and one integer
                        // dayOrder follows for each ReminderFee row. Because the items are boxed
                        // ints, Contains and SelectedItem below match the stored level by value.
                        cmb_ReminderLevel.Items.Add(TzLocalization.CreateText(27532, "not set"));
                        foreach (DataRow dr in tbReminderFee.Rows)
                        {
                            cmb_ReminderLevel.Items.Add(Convert.ToInt32(dr["dayOrder"]));
                        }
                        // If the stored reminder level is not among the dayOrder values, for
                        // example level 3 when only 1 and 2 exist, the combo falls back to index
                        // 0, the "not set" entry. The Count check always passes, since that entry
                        // was added first.
                        if (cmb_ReminderLevel.Items.Contains(m_DebtorInfo[TzDebtorFilter.ReminderLevel].IntValue))
                        {
                            cmb_ReminderLevel.SelectedItem = m_DebtorInfo[TzDebtorFilter.ReminderLevel].IntValue;
                        }
                        else if (cmb_ReminderLevel.Items.Count > 0)
                        {
                            cmb_ReminderLevel.SelectedIndex = 0;
                        }
                        // The debtor grid gets the party ID and default pay method before
                        // FillData, which receives the whole cache and the first-load flag.
                        grid_Debtor.PartyID = m_PartyInfo.ID;
                        grid_Debtor.DefPayMethodID = m_DebtorInfo[TzDebtorFilter.PayMethodID].IntValue;
                        grid_Debtor.FillData(cache.DS, m_firstTime);
                        if (m_IsNewDebtor)
                        {

                            // For a new debtor the checkbox is enabled only when the party is
                            // already stored, meaning its ID is not -1, and it starts unchecked.
                            chb_Debtor.Enabled = !(m_PartyInfo.ID == -1);
                            chb_Debtor.Checked = false;
                        }
                        else
                        {

                            // An existing debtor is shown as checked. The box is locked when the
                            // debtor allows e-payment, so the role cannot be switched off from
                            // here in that case.
                            chb_Debtor.Enabled = !m_DebtorInfo[TzDebtorFrnFilter.AllowOnEPayment].BooleanValue;
                            chb_Debtor.Checked = true;
                        }

                        // The creditor section repeats the debtor steps with creditor tables and
                        // filters: empty records and AutoCreated set to true for a new creditor,
                        // imported first rows for an existing one.
                        if (m_IsNewCreditor)
                        {
                            grid_Creditor.AutoCreated = true;
                            m_CreditorInfo = new TzDataRow(TzTable.Creditor);
                            m_CreditorPersonInfo = new TzDataRow(TzTable.PartyPerson);
                        }
                        else
                        {
                            grid_Creditor.AutoCreated = false;
                            var drInfoCreditor = tbCreditor.Rows[0];
                            var drInfoCreditorPerson = tbCreditorPerson.Rows[0];
                            m_CreditorInfo.Import(drInfoCreditor, false);
                            m_CreditorPersonInfo.Import(drInfoCreditorPerson, false);
                        }

                        ce_CreditorTerms.Items.Clear();
                        foreach (DataRow dr in tbPayTerm.Rows)
                        {
                            TzPayTermInfo payTermInfo = new TzPayTermInfo();
                            payTermInfo.Import(tbPayTerm, dr);
                            ce_CreditorTerms.Items.Add(payTermInfo);

                            if (m_IsNewCreditor && payTermInfo.ID.IntValue == defCreditorTermsID)
                            {
                                ce_CreditorTerms.SelectedItem = payTermInfo;
                            }
                            else if (!m_IsNewCreditor && payTermInfo.ID.IntValue ==
                                     m_CreditorInfo[TzCreditorFilter.PayTermID].IntValue)
                                ce_CreditorTerms.SelectedIndex =
                                    ce_CreditorTerms.Items.IndexOf(payTermInfo);
                        }

                        be_CreditorContraAccount.DataTable = tbAccount;
                        be_CreditorContraAccount.SelectedID =
                            m_CreditorInfo[TzCreditorFilter.AccountID].IntValue;

                        tb_CEMail.Text = m_CreditorPersonInfo[TzPersonFilter.EMail].StringTrimValue;
                        tb_CFirstName.Text =
                            m_CreditorPersonInfo[TzPersonFilter.FirstName].StringTrimValue;
                        tb_CJobTitle.Text = m_CreditorPersonInfo[TzPersonFilter.JobTitle].StringTrimValue;
                        tb_CLastName.Text =
                            m_CreditorPersonInfo[TzPersonFilter.LastName].StringTrimValue;
                        tb_CMiddleName.Text =
                            m_CreditorPersonInfo[TzPersonFilter.MiddleName].StringTrimValue;
                        tb_CMobilTel.Text =
                            m_CreditorPersonInfo[TzPersonFilter.MobileTelephone].StringTrimValue;
                        tb_CTitleSuffix.Text =
                            m_CreditorPersonInfo[TzPersonFilter.TitlePost].StringTrimValue;
                        tb_CTel.Text = m_CreditorPersonInfo[TzPersonFilter.Telephone].StringTrimValue;
                        cb_CTitle.Text = m_CreditorPersonInfo[TzPersonFilter.TitlePre].StringTrimValue;
                        tb_CSalutation.Text =
                            m_CreditorPersonInfo[TzPersonFilter.Salutation].StringTrimValue;

                        edit_CreditorCreditLine.DecimalValue = m_CreditorInfo[TzCreditorFilter.CreditLimit].DecimalValue;
                        tb_CreditorFree.Text =
                            m_CreditorInfo[TzCreditorFilter.UserDefinedCreditorNum].StringTrimValue;
                        // The creditor VAT box cleared at the start is refilled here from the
                        // creditor's NoTaxNumber field.
                        tb_CreditorVATNumber.Text =
                            m_CreditorInfo[TzCreditorFilter.NoTaxNumber].StringTrimValue;
                        tb_CreditorOurCustomNum.Text =
                            m_CreditorInfo[TzCreditorFilter.OurCustomerNum].StringTrimValue;
                        chb_IsCreditorInactiv.Checked = m_CreditorInfo[TzCreditorFilter.IsInactive].BooleanValue;

                        chb_NoDefaultVAT.Checked = m_CreditorInfo[TzCreditorFilter.NoDefaultTax].BooleanValue;
                        chb_NoPaymentRun.Checked = m_CreditorInfo[TzCreditorFilter.NoPaymentRun].BooleanValue;

                        // The biller debit number fills the same box whose error mark was cleared
                        // at the start of the load.
                        tb_CreditorBillerID.Text = m_CreditorInfo[TzCreditorFilter.BillerDebitNumber].StringTrimValue;

                        // Grid setup mirrors the debtor grid. It must run before m_firstTime is
                        // cleared, because FillData also receives the first-load flag.
                        grid_Creditor.PartyID = m_PartyInfo.ID;
                        grid_Creditor.DefPayMethodID = m_CreditorInfo[TzCreditorFilter.PayMethodID].IntValue;
                        grid_Creditor.FillData(cache.DS, m_firstTime);
                        if (m_IsNewCreditor)
                        {
                            // The creditor checkbox follows the same enable and check rules as the
                            // debtor checkbox above.
                            chb_Creditor.Enabled = !(m_PartyInfo.ID == -1);
                            chb_Creditor.Checked = false;
                        }
                        else
                        {
                            chb_Creditor.Enabled = !m_CreditorInfo[TzCreditorFrnFilter.AllowOnEPayment].BooleanValue;
                            chb_Creditor.Checked = true;
                        }

                        // From now on, loads of this form no longer request the additional lookup
                        // data or pass the first-load flag to the grids.
                        m_firstTime = false;
                        // An already visible form is only brought to the foreground and keeps its
                        // current tab. A hidden form is reset to the party tab and shown only when
                        // AutoShow is set.
                        if (Visible)
                            TzUtils.SetForegroundWindow(this);
                        else
                        {
                            tab_Control.SelectedTab = tab_Party;
                            if (AutoShow)
                                Show();
                        }

                        edit_PartyNum.Focus();
                        // After a load all three sections are read-only until editing is turned on
                        // again. The new-party button is enabled whatever was decided earlier from
                        // m_IsNewParty.
                        btn_PartyNew.Enabled = true;
                        PartyEnabled = false;
                        DebtorEnabled = false;
                        CreditorEnabled = false;
                    }
                }
            }

            // The locks are released in the same order they were taken. This runs after the using
            // blocks, so it also happens when the server answer was not Ok.
            m_LockPartyControls.Unlock();
            m_LockDebtorControls.Unlock();
            m_LockCreditorControls.Unlock();
            m_LockTabControl.Unlock();
            // FillInfo refreshes whichever tab is selected once the controls are unlocked, so the
            // refresh runs as a normal update rather than under the load locks.
            FillInfo(tab_Control.SelectedTab);

            // Each grid is checked only when its tab is selected. If the check fails, the grid
            // shows a localized message built from the ID and fallback text given here.
            if (tab_Control.SelectedTab == tab_Debtor && (!grid_Debtor.Check()))
                grid_Debtor.ShowErrorMessage(this, 27039, "Transaction Methods");

            if (tab_Control.SelectedTab == tab_Creditor && (!grid_Creditor.Check()))
                grid_Creditor.ShowErrorMessage(this, 27276, "Transaction Methods");

            // The label colours for short name and name are reset to normal, removing any
            // highlight from earlier validation.
            lbl_PartyShortName.ForeColor = SystemColors.ControlText;
            lbl_PartyName.ForeColor = SystemColors.ControlText;
            // editing is cleared and all three cancel buttons are enabled, as for a freshly loaded
            // form that has no pending changes.
            editing = false;

            btn_PartyCancel.Enabled = true;
            btn_DebtorCancel.Enabled = true;
            btn_CreditorCancel.Enabled = true;

            // The follow-up runs through ExecuteAction and is awaited, so GetPartyAsync completes
            // only after queued values are processed and the callback has run.
            await ExecuteAction(new System.Action(() =>
            {
                // The form may have been closed while the query or the earlier awaits were
                // pending. A disposed form skips both the queued values and the callback.
                if (IsDisposed) return;
                if (values.Count > 0)
                    ProcessValues();
                // The callback receives this form after the load. It is also invoked when the
                // server result was not Ok, so callers should check cmdResult.
                AfterGetParty?.Invoke(this);
            }));
        }
    }

}
