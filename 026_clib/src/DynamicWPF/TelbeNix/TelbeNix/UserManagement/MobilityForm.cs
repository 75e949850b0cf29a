/*
 * Lets a user be registered or unregistered as a mobile user, tied to an installation code and a
 * computer name. FillData must run before either button is clicked, because the click handlers use
 * _user and _manager without null checks. On load, a background task lists network computers under
 * a cancellation token, and a continuation fills the combo box; DoneForm cancels that search. Each
 * button builds a one-row LicenseInfo table and sends it through the manager. Only when the reply
 * reports NO_ERROR does it update the view model, and registering also saves the returned dataset
 * as the license file.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;

// external
using PelriDor;
using IxtaVik;
using TelbeNix.UserManagement.ViewModel;
using PelvaTor;

namespace TelbeNix.UserManagement
{
    //-----------------------------------------------------------------------------
    public partial class MobilityForm : TzForm
    {
        //-----------------------------------------------------------------------------
        private TzBaseClientManager	_manager = null;
        /// <summary>
        /// Data source for the control bindings, set in FillData.
        /// </summary>
        private UserViewModel _user = null;

        //-----------------------------------------------------------------------------
        private CancellationTokenSource cts;

        //-----------------------------------------------------------------------------
        public MobilityForm()
        {
            InitializeComponent();
        }

        //-----------------------------------------------------------------------------
        protected override void Localization()
        {
            base.Localization();

            TextID				= 200126;
            lbl_InstallationCode.TextID = 200128; // Installation Code
            lbl_ComputerName.TextID	= 200129; // Computer Name
            btn_RegisterMobility.TextID = 200131; // Register
            btn_UnregisterMobility.TextID = 200130; // Unregister
        }

        //-----------------------------------------------------------------------------
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            GetNetworkComputers();
        }

        //-----------------------------------------------------------------------------
        protected override void DoneForm()
        {
            // cts stays null if no search was started; otherwise Cancel signals the token passed
            // to both Task.Run and NetworkBrowser.GetNetworkComputers.
            if (cts != null)
            {
                cts.Cancel();
            }

            base.DoneForm();
        }

        //-----------------------------------------------------------------------------
        public void FillData(TzBaseClientManager manager, UserViewModel user)
        {
            _manager	= manager;
            _user		= user;

            // OnPropertyChanged writes each edit straight back into _user. Binding the same
            // control property twice throws, so FillData should be called once per form.
            tb_InstallationCode .DataBindings.Add("Text"	, _user, "InstallCode"		, true, DataSourceUpdateMode.OnPropertyChanged);
            cb_ComputerName		.DataBindings.Add("Text"	, _user, "ComputerName"		, true, DataSourceUpdateMode.OnPropertyChanged);
            // The Unregister button is enabled only while the user is a mobile user.
            btn_UnregisterMobility.DataBindings.Add("Enabled"	, _user, "IsMobileUser"		, true, DataSourceUpdateMode.OnPropertyChanged);
        }

        //-----------------------------------------------------------------------------
        public void FillComputers(List<string> computers)
        {
            cb_ComputerName.Items.Clear();
            // Replaces the whole list rather than appending to it.
            cb_ComputerName.Items.AddRange(computers.ToArray());
        }

        //-----------------------------------------------------------------------------
        private void GetNetworkComputers()
        {
            // cts is never reset, so the network search runs at most once per form instance.
            if (cts != null)
            {
                return;
            }

            List<string> computers = null;

            cb_ComputerName.Items.Clear();
            cts = new CancellationTokenSource();

            // computers is written inside the task and read only in the continuation, which starts
            // after the task has finished.
            Task.Run(() =>
            {
                NetworkBrowser networkBrowser = new NetworkBrowser();
                computers = networkBrowser.GetNetworkComputers(cts.Token);
            }, cts.Token)
            .ContinueWith((t) =>
            {
                // A failed search logs the base exception and leaves the combo box empty.
                if (t.Exception != null)
                {
                    var e = t.Exception.GetBaseException();
                    if (!t.IsCanceled)
                    {
                        TzTypesSettings.LogException("TzFormUsers.MobilityForm", e);
                    }
                    return;
                }

                // check if disposed
                if (IsDisposed)
                    return;

                // The continuation runs on the synchronization context captured here, so it can
                // touch cb_ComputerName directly.
                FillComputers(computers);

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        //-----------------------------------------------------------------------------
        private void btn_RegisterMobility_Click(object sender, EventArgs e)
        {
            // Does nothing if the user is already registered.
            if (_user.IsMobileUser)
                return;

            // The request carries login, installcode and computername in a single LicenseInfo row;
            // the code and computer name are read from the controls, which the bindings keep in
            // line with _user.
            using (TzQuery queryInfo = new TzQuery(this, TZ_CMD_SERVICE.QRY_SET_MOBILE_USER))
            {
                // LicenseInfo
                DataTable dtLicenseInfo = queryInfo.DS.Tables.Add("LicenseInfo");

                dtLicenseInfo.Columns.Add("login", typeof(string));
                dtLicenseInfo.Columns.Add("installcode", typeof(string));
                dtLicenseInfo.Columns.Add("computername", typeof(string));

                DataRow dr = dtLicenseInfo.NewRow();

                dr["login"] = _user.Login;
                dr["computername"] = cb_ComputerName.Text;
                dr["installcode"] = tb_InstallationCode.Text;

                dtLicenseInfo.Rows.Add(dr);

                using (TzQuery queryResult = _manager.ProcessQuery(queryInfo))
                {
                    // On any error the view model is left unchanged.
                    if (queryResult.Result != TZT.SYSTEM_ERROR.NO_ERROR)
                        return;

                    // Setting IsMobileUser to true feeds the Enabled binding on
                    // btn_UnregisterMobility.
                    _user.IsMobileUser = true;
                    _user.ComputerName = cb_ComputerName.Text;
                    _user.InstallCode = tb_InstallationCode.Text;

                    // The server's reply dataset is saved as the license file only after a
                    // successful registration.
                    TzLicenseServer.SaveLicenseFile(queryResult.DS);
                }
            }
        }

        //-----------------------------------------------------------------------------
        private void btn_UnregisterMobility_Click(object sender, EventArgs e)
        {
            if (!_user.IsMobileUser)
                return;

            // Unregistering needs only the login.
            using (TzQuery queryInfo = new TzQuery(this, TZ_CMD_SERVICE.QRY_UNSET_MOBILE_USER))
            {
                // LicenseInfo
                DataTable dtLicenseInfo = queryInfo.DS.Tables.Add("LicenseInfo");

                dtLicenseInfo.Columns.Add("login", typeof(string));

                DataRow dr = dtLicenseInfo.NewRow();

                dr["login"] = _user.Login;

                dtLicenseInfo.Rows.Add(dr);

                using (TzQuery queryResult = _manager.ProcessQuery(queryInfo))
                {
                    if (queryResult.Result != TZT.SYSTEM_ERROR.NO_ERROR)
                        return;

                    // Clearing these values flows back to the bound controls.
                    _user.IsMobileUser = false;
                    _user.ComputerName = string.Empty;
                    _user.InstallCode = string.Empty;
                }
            }
        }
    }
}
