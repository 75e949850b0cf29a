/*
 * A Windows Forms dialog that lists a user's Zendesk support requests, with the user identified by
 * the e-mail typed into the form. The e-mail box drives the settings: ReCreateSettings stores the
 * address as the API user and drops the cached client, and the API property rebuilds the client
 * lazily from those settings. RefreshRequests starts a BackgroundWorker, guarded by workType so
 * only one fetch runs at a time. DoWork loads all requests into _requests, and the completed
 * handler fills the list view from them. Double-clicking a row or pressing create opens the
 * request dialog, and the list refreshes after that dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using ZendeskApi_v2;
using ZendeskApi_v2.Models.Requests;

namespace SelteVo
{
    public partial class TzForm_ZendeskRequestList : TzForm
    {
        #region Constructor

        public TzForm_ZendeskRequestList()
        {
            InitializeComponent();

            if (ZendeskSettings.User != string.Empty)
            {
                string u = ZendeskSettings.User.Trim();

                if (u.EndsWith("/token"))
                    u = u.Remove(u.Length - "/token".Length);

                tb_eMail.Text = u;
            }
            else
            {
                if (TzLicenseManager.LicenseInstance.Email != string.Empty)
                    tb_eMail.Text = TzLicenseManager.LicenseInstance.Email;
            }
        }
        #endregion

        #region Work
        private enum TzWorkType
        {
            None,
            UpdateListOfRequests
        }

        /// <summary>
        /// Set before RunWorkerAsync and reset in the completed handler, so a second refresh cannot
        /// start while a fetch is running.
        /// </summary>
        private TzWorkType workType = TzWorkType.None;
        #endregion

        #region Settings

        /// <summary>
        /// Runs on every keystroke in the e-mail box. Text that is blank after trimming leaves the
        /// stored user unchanged. Clearing _api makes the next API read build a client with the new
        /// user.
        /// </summary>
        private void ReCreateSettings()
        {
            string newMail = tb_eMail.Text.Trim();

            if (newMail == string.Empty) return;

            ZendeskSettings.User = newMail + "/token";

            _api = null;
        }
        #endregion

        #region API

        private ZendeskApi _api = null;

        /// <summary>
        /// Returns null while no user is stored, and callers treat that as "e-mail not set".
        /// Otherwise the client is created once from the current settings and cached until
        /// ReCreateSettings clears it.
        /// </summary>
        public ZendeskApi API
        {
            get
            {
                if (ZendeskSettings.User == string.Empty) return null;

                if (_api == null)
                    _api = new ZendeskApi(ZendeskSettings.Url, ZendeskSettings.User, ZendeskSettings.Password);

                return _api;
            }
        }
        #endregion
    
        #region Fields
        private IList<Request> _requests = new List<Request>();
        #endregion

        #region Form Events
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Pushes any prefilled address into the settings before the first fetch uses them.
            ReCreateSettings();

            if (API != null)
                RefreshRequests();
        }
        #endregion

        #region Localization

        protected override void Localization()
        {
            base.Localization();
            
            this.TextID = 304215;
            lbl_eMail.TextID = 304203;

            rb_NotSolvedRequests.TextID = 304216;
            rb_AllRequests.TextID = 304217;

            btn_CreateRequest.TextID = 304218;
            btn_Refresh.TextID = 304219;

            clmSubject.Text = TzLocalization.CreateText(304220, "Subject");
            clmDescription.Text = TzLocalization.CreateText(304221, "Description");
            clmStatus.Text = TzLocalization.CreateText(304222, "Status");
            clmCreated.Text = TzLocalization.CreateText(304223, "Created");

            btn_OK.TextID = 520000;
        }

        #endregion

        #region Actions
        public void RefreshRequests()
        {
            if (API == null)
            {
                MessageBox.Show(TzLocalization.CreateText(304202, "Please set your e-mail"));
                return;
            }

            // A call made while a fetch is running is ignored, not queued.
            if (workType != TzWorkType.None) return;

            progress.Visible = true;
            btn_CreateRequest.Enabled = false;

            workType = TzWorkType.UpdateListOfRequests;
            worker.RunWorkerAsync();
        }

        public void EditRequest(Request request)
        {
            if (API == null)
            {
                MessageBox.Show(TzLocalization.CreateText(304202, "Please set your e-mail"));
                return;
            }

            using (TzForm_ZendeskRequest frm = new TzForm_ZendeskRequest(request))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                    RefreshRequests();
            }

        }
        #endregion

        #region Events

        /// <summary>
        /// Runs on the worker thread. An exception is returned through e.Result instead of
        /// propagating, so it can be shown on the UI thread.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                GroupRequestResponse grr = API.Requests.GetAllRequests();

                _requests = grr.Requests;
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Busy state is reset before the result is checked, so refresh works again even after
            // a failure.
            workType = TzWorkType.None;
            progress.Visible = false;
            btn_CreateRequest.Enabled = true;

            if (e.Result is Exception)
            {
                Exception ex = e.Result as Exception;

                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, ex.Message);
                return;
            }

            try
            {
                lwRequests.Items.Clear();

                foreach (var r in _requests)
                {
                    ListViewItem item = new ListViewItem(r.Subject);

                    // With this option checked, only requests whose status is exactly "closed" are
                    // skipped, and every other status is still listed.
                    if (rb_NotSolvedRequests.Checked)
                    {
                        if (r.Status == "closed") continue;
                    }

                    // The request is kept on the row so a double-click can hand it to EditRequest.
                    item.Tag = r;
                    item.SubItems.Add(r.Description);
                    item.SubItems.Add(r.Status);
                    // A CreatedAt value that cannot be converted is caught below and reported in a
                    // message box.
                    item.SubItems.Add(Convert.ToDateTime(r.CreatedAt).ToString());

                    lwRequests.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, ex.Message);
            }
        }

        private void lwRequests_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only the first selected row is opened.
            if (lwRequests.SelectedItems.Count > 0)
                EditRequest(lwRequests.SelectedItems[0].Tag as Request);
        }

        private void btn_CreateRe_Click(object sender, EventArgs e)
        {
            // Null means the dialog opens without an existing request.
            EditRequest(null);
        }

        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            RefreshRequests();
        }

        private void tb_mail_TextChanged(object sender, EventArgs e)
        {
            ReCreateSettings();
        }

        private void rb_AllRequests_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;

            // Only a button that has just become checked triggers a refetch, which also reapplies
            // the closed-status filter.
            if (!rb.Checked)
                return;

            RefreshRequests();
        }
        #endregion
    }
}
