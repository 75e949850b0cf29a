/*
 * A tool window that shows and changes the client, fiscal year and VAT period held in the add-in's
 * shared manager, and starts the add-in's fetch commands. FillData rebuilds the three combo boxes
 * from Manager while lockFill is locked, so the selection handlers can tell its own updates apart
 * from the user's. When the user picks an entry, the handler sends it to a SeldaRioAddin setter
 * and then calls FillData again. Closing only hides the form, and showing it again refreshes the
 * lists. Each link label calls one SeldaRioAddin method directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using PelvaTor;
using TelbeNix;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace SeldaRio
{
    public partial class FormObbenix : TzForm
    {
        public TzClientManager Manager
        {
            get { return SeldaRioAddin.Manager; }
        }

        #region Variables
        /// <summary>
        /// The selection handlers check Locked, so any SelectedIndexChanged raised while this is
        /// locked (during FillData or after DoneForm) does not reach the add-in setters.
        /// </summary>
        TzEventLocker lockFill = new TzEventLocker(true, null);
        #endregion

        public FormObbenix() { }

        #region InitForm / DoneForm
        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();
        }

        protected override void DoneForm()
        {
            // Locked here and not unlocked, so selection events raised while the form is torn down
            // are ignored by the handlers.
            lockFill.Lock();

            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();

            TextID = 301300;
            gb_Functions.TextID = 301301;
            toolStripLabel1.TextID = 301302;
            toolStripLabel2.TextID = 301303;
            toolStripLabel3.TextID = 301304;
            ll_ObbenixGetCountries.TextID = 301305;
            ll_ObbenixGetAccounts.TextID = 301306;
            btn_LoginLogout.TextID = 301307;
            ll_ObbenixGetCurrencies.TextID = 301308;
            ll_ObbenixGetBanks.TextID = 301309;
            ll_ObbenixGetlanguages.TextID = 301310;
            ll_ObbenixGetVATs.TextID = 301311;
            ll_ObbenixGetParties.TextID = 301312;
            ObbenixGetAllPayables.TextID = 301313;
            ObbenixGetOpenPayables.TextID = 301314;
            ObbenixGetAllReceivables.TextID = 301315;
            ObbenixGetOpenReceivables.TextID = 301316;
            ll_ObbenixGetTransactions.TextID = 301317;
            ll_ObbenixGetCOA.TextID = 301318;
            ll_ObbenixGetCustomCOAReport.TextID = 301319;
            lbl_ObbenixGetCOALegend.TextID = 301320;
            chb_ShowPropertySheet.TextID = 301321;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Manager state can change while the form is hidden, so the lists are rebuilt each
            // time the form becomes visible.
            if (this.Visible == true)
            {
                FillData();
            }
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps this instance alive for reuse, and the Hide below makes closing act
            // as hiding. The next show reaches OnVisibleChanged and refills.
            e.Cancel = true;

            base.OnClosing(e);

            this.Hide();
        }
        #endregion

        #region Data
        /// <summary>
        /// The combo handlers pass fillProperties = true after the user changes a selection. Other
        /// callers in this form use the default, which skips the properties refresh.
        /// </summary>
        public void FillData(bool fillProperties = false)
        {
            lockFill.Lock();
            try
            {
                cb_Clients.Clients = Manager.Clients;
                // The match is by GUID, not by reference. If no listed client has Manager.Client's
                // GUID, FirstOrDefault returns null and nothing is selected.
                cb_Clients.SelectedItem = cb_Clients.Items.OfType<Client>()
                    .FirstOrDefault(i => i.GUID == Manager.Client.GUID);

                // The text and items are cleared before refilling, so years from a previously
                // selected client do not remain in the list.
                cb_FiscalYears.Text = string.Empty;
                cb_FiscalYears.Items.Clear();
                foreach (FiscalYear fiscalYear in Manager.Client.FiscalYears)
                {
                    cb_FiscalYears.Items.Add(fiscalYear);
                    // The item whose ID equals Manager.FiscalYear.ID is selected as it is added.
                    // Selecting it raises SelectedIndexChanged, which the lock turns into a no-op.
                    if (Manager.FiscalYear.ID == fiscalYear.ID)
                        cb_FiscalYears.SelectedItem = fiscalYear;
                }

                // Same rebuild as the fiscal years, matched on VatPeriod.ID.
                cb_VATPeriods.Text = string.Empty;
                cb_VATPeriods.Items.Clear();
                foreach (VATPeriod vatPeriod in Manager.Client.VatPeriods)
                {
                    cb_VATPeriods.Items.Add(vatPeriod);
                    if (Manager.VatPeriod.ID == vatPeriod.ID)
                        cb_VATPeriods.SelectedItem = vatPeriod;
                }


                // A null showSettings is shown as unchecked.
                chb_ShowPropertySheet.Checked = SeldaRioAddin.showSettings ?? false;
                if (fillProperties)
                    SeldaRioAddin.FillProperties(true);
            }
            finally { lockFill.Unlock(); }
        }
        #endregion

        #region Events > Methods
        private void btn_LoginLogout_Click(object sender, EventArgs e)
        {
            // The refresh after login brings the combos in line with whatever the login left in
            // Manager.
            SeldaRioAddin.ObbenixLogin();
            this.FillData();
        }


        private void cb_Clients_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Two guards apply. While FillData holds the lock, its own SelectedItem assignments
            // must not call the setter and start a nested fill. An index of -1 means the selection
            // was cleared, so there is no client to pass.
            if (this.lockFill.Locked || this.cb_Clients.SelectedIndex == -1) return;
            SeldaRioAddin.ObbenixSetGlobalClient(this.cb_Clients.SelectedItem as Client);
            // The fiscal year and VAT period lists are built from Manager.Client, so a client
            // change has to rebuild them, and the properties are refreshed as well.
            this.FillData(true);
        }

        private void cb_FiscalYears_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same guard and pattern as the client handler, for the fiscal year.
            if (this.lockFill.Locked || this.cb_FiscalYears.SelectedIndex == -1) return;
            SeldaRioAddin.ObbenixSetGlobalFiscalYear(this.cb_FiscalYears.SelectedItem as FiscalYear);
            this.FillData(true);
        }

        private void cb_VATPeriods_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same guard and pattern as the client handler, for the VAT period.
            if (this.lockFill.Locked || this.cb_VATPeriods.SelectedIndex == -1) return;
            SeldaRioAddin.ObbenixSetGlobalVATPeriod(this.cb_VATPeriods.SelectedItem as VATPeriod);
            this.FillData(true);
        }

        private void chb_ShowPropertySheet_CheckedChanged(object sender, EventArgs e)
        {
            // This handler has no lockFill guard, so it also runs when FillData sets Checked. The
            // flag is stored before ProcessingSheetSettings is called.
            SeldaRioAddin.showSettings = chb_ShowPropertySheet.Checked;
            SeldaRioAddin.ProcessingSheetSettings();
        }
        #endregion Events

        /// <summary>
        /// This handler and the link handlers below pass no arguments, so nothing from this form's
        /// controls is handed to the called methods.
        /// </summary>
        private void ll_ObbenixGetCountries_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetCountries();
        }

        private void ll_ObbenixGetlanguages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetLanguages();
        }

        private void ll_ObbenixGetCurrencies_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetCurrencies();
        }

        private void ll_ObbenixGetBanks_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetBanks();
        }

        private void ll_ObbenixGetVatCodes_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetVATs();
        }

        private void ll_ObbenixGetAccounts_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetAccounts();
        }

        private void ll_ObbenixGetParties_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetParties();
        }

        private void ObbenixGetOpenReceivables_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetOpenReceivables();
        }

        private void ObbenixGetAllReceivables_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetAllReceivables();
        }

        private void ObbenixGetOpenPayables_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetOpenPayables();
        }

        private void ObbenixGetAllPayables_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetAllPayables();
        }

        private void ll_ObbenixGetTransactions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetTransactions();
        }

        private void ll_ObbenixGetCOA_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetCOATree();
        }

        private void ll_ObbenixGetCustomCOAReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SeldaRioAddin.ObbenixGetCustomCOAReport();
        }

        private void lbl_ObbenixGetCOALegend_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Like the other links, it forwards straight to the add-in with no refresh of this
            // form.
            SeldaRioAddin.ObbenixCOALegend();
        }
    }
}
