/*
 * Runs a desktop updater's file operations against a server through a TzBaseClientManager, either
 * building and owning its own manager or borrowing one passed in by the caller. GetFolders and
 * CopyFile each send a TzQuery that carries a one-row DataTable of parameters and turn any
 * non-success result into an exception with the localized error text. Connect must succeed before
 * either query is sent. Disconnect releases an owned manager so that a later Connect builds a new
 * one. FileSize and CopyStatus report copy progress, and CombinePath clears them.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using IxtaVik;
using PelvaTor;

namespace IxtaVik
{
    public class FenvaVikFileProvider : IFileProvider
    {
        /// <summary>
        /// Both constructors overwrite this default with their isx64Mode argument. Queries send it
        /// as the "is64" flag and CopyFile uses it to pick the expected file length.
        /// </summary>
        private bool _isx64Mode = Environment.Is64BitProcess;

        private Form m_owner;
        private string m_login;
        private string m_password;
        private string m_server;
        private string m_passKey;
        private string m_certThumbprint;
        private bool m_useSSL;
        /// <summary>
        /// When true, the caller owns the manager: Connect returns true without logging in and
        /// Disconnect leaves the manager untouched.
        /// </summary>
        private bool _isExternalManager = false;

        public FenvaVikFileProvider(Form owner, string server, string login, string password, string passKey, string certThumbprint, bool useSSL, bool isx64Mode)
        {
            m_owner = owner;
            m_server = server;
            m_login = login;
            m_password = password;
            m_passKey = passKey;
            m_certThumbprint = certThumbprint;
            m_useSSL = useSSL;
            _isx64Mode = isx64Mode;
            InitManager();
        }

        /// <summary>
        /// Takes its connection settings from the supplied manager. m_manager is assigned before
        /// InitManager, so InitManager does not create a second manager.
        /// </summary>
        public FenvaVikFileProvider(Form owner, TzBaseClientManager manager, bool isx64Mode)
        {
            _isExternalManager = true;
            m_manager = manager;

            m_owner = owner;
            m_server = manager.ServerAddress;
            m_login = manager.LoginName;
            m_password = manager.Password;
            m_passKey = manager.PassKey;
            m_certThumbprint = manager.CertThumbprint;
            m_useSSL = manager.UseSSL;
            _isx64Mode = isx64Mode;
            InitManager();
        }

        public TzBaseClientManager m_manager;

        public int FileSize { get; private set; }

        public int CopyStatus { get; private set; }

        /// <summary>
        /// Called from the constructors and again from Connect. It builds a new manager only when
        /// m_manager is null, for example after Disconnect has cleared it.
        /// </summary>
        private void InitManager()
        {
            if (m_manager == null)
            {
                m_manager = new TzBaseClientManager(false, false);
                m_manager.IsStandaloneAllow = false;
                m_manager.InitManager();
                m_manager.UseMessageFiltering = false;
                m_manager.AllowNonCompatibleLogin = true;
                m_manager.UseAutoReconnect = true;
                m_manager.UseDefaults = false;
                m_manager.IsDropUser = true;
            }
        }

        /// <summary>
        /// Returns one entry per row of the server's "Versions" table, taken from its "version"
        /// column. An empty table gives an empty array.
        /// </summary>
        public string[] GetFolders()
        {
            string[] folders;
            using (var cmd = new TzQuery(this, TzCommand.EnumUpdatesVersions))
            {
                DataTable dt = new DataTable("CurrentDir");
                dt.Columns.Add("version", typeof(string));
                dt.Columns.Add("is64", typeof(bool));
                DataRow dr = dt.NewRow();
                // The row is added before its values are set. This still works because the table
                // holds the same DataRow object that is then filled in.
                dt.Rows.Add(dr);
                dr["version"] = "11.2";
                dr["is64"] = _isx64Mode;

                cmd.DS.Tables.Add(dt);

                using (var res = m_manager.ProcessQuery(cmd, false))
                {
                    if (res.Result != TzCommandError.ECNoError)
                        throw new Exception(TzErrorProvider.ErrorMessage(res.Result));

                    DataTable tab = res.DS.Tables["Versions"];
                    folders = new string[tab.Rows.Count];
                    for (int i = 0; i < tab.Rows.Count; i++)
                        folders[i] = tab.Rows[i]["version"].ToString();
                }
            }
            return folders;
        }

        /// <summary>
        /// Does nothing when there is no manager or no query is running.
        /// </summary>
        public void Cancel()
        {
            if (m_manager != null && m_manager.IsProcessing)
                m_manager.Abort();
        }

        /// <summary>
        /// pathFrom is not read from disk. It is sent to the server as the "version" value, and the
        /// returned "updateFile" attachment is moved to pathTo.
        /// </summary>
        public void CopyFile(string pathFrom, string pathTo)
        {
            // Progress reporting can compare CopyStatus against this expected length, which is
            // taken for the current bitness.
            FileSize = _isx64Mode ? m_manager.SetupX64FileLength : m_manager.SetupX86FileLength;

            using (var query = new TzQuery(this, TzCommand.UpdateFileCopy))
            {
                bool withZip = false;
                DataTable dt = new DataTable("Version");
                dt.Columns.Add("version", typeof(string));
                dt.Columns.Add("withZip", typeof(bool));
                dt.Columns.Add("is64", typeof(bool));
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
                dr["version"] = pathFrom;
                dr["withZip"] = withZip;
                dr["is64"] = _isx64Mode;

                query.DS.Tables.Add(dt);
                // The callback refreshes CopyStatus from the status recorded for this query's
                // CmdGUID while the query is processing.
                using (var res = m_manager.ProcessQuery(query, false,
                    new NullEventHandler(() => CopyStatus = TzQuery.GetCopyStatus(query.CmdGUID))))
                {
                    if (res.Result != TzCommandError.ECNoError)
                        throw new Exception(TzErrorProvider.ErrorMessage(res.Result));

                    TzQueryAttachment attachment = res.Attachments["updateFile"];
                    if (withZip)
                    {
                        var tmp = TzTypesSettings.GetTempFileName(false);
                        TzUtils.UnZipFile(attachment.filePath, pathTo, false);
                        TzUtils.DeleteFile(tmp);
                        return;
                    }

                    if (attachment == null)
                        throw new Exception(TzErrorProvider.ErrorMessage(TzCommandError.ECFileNotFound));

                    // File.Move throws if pathTo already exists, so the target must be cleared
                    // beforehand.
                    File.Move(attachment.filePath, pathTo);
                }
            }
        }

        /// <summary>
        /// Besides joining the paths, it resets FileSize and CopyStatus to 0, so progress from an
        /// earlier copy does not carry over.
        /// </summary>
        public string CombinePath(string path1, string path2)
        {
            FileSize = 0;
            CopyStatus = 0;
            return Path.Combine(path1, path2);
        }

        public bool Connect(out string message)
        {
            message = string.Empty;
            if (_isExternalManager)
                return true;

            // Recreates the manager if Disconnect has set it to null.
            InitManager();

            bool result;
            bool restart;

            // Login
            do
            {
                // Each pass copies the stored settings into the manager again before retrying the
                // login.
                restart = false;
                m_manager.ServerAddress = m_server;
                m_manager.LoginName = m_login;
                m_manager.Password = m_password;
                m_manager.PassKey = m_passKey;
                m_manager.CertThumbprint = m_certThumbprint;
                m_manager.UseSSL = m_useSSL;
                // der eigene Manager hat keine Anmeldemaske (withGUI false): verbinden und still anmelden
                result = m_manager.ConnectAndLogin(out message);
                // If the user is already logged in elsewhere, the user is asked whether to drop
                // that session. OK sets IsDropUser and loops to log in again. Cancel sets message
                // to null and returns the failed result.
                if (m_manager.CmdError == TzCommandError.ECLoggedTwice)
                {
                    if (MessageBox.Show(message + Environment.NewLine +
                        TzLocalization.CreateText(252013, "Drop user ?"), TzLocalization.CreateText(252012, "Login message"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        m_manager.IsDropUser = true;
                        restart = true;
                    }
                    else
                    {
                        restart = false;
                        message = null;
                    }
                }
            } while (restart);
            return result;
        }

        /// <summary>
        /// For an owned manager, this closes it and sets it to null, so the next Connect starts
        /// with a fresh manager.
        /// </summary>
        public void Disconnect()
        {
            if (_isExternalManager)
                return;
            if (m_manager != null)
            {
                if (m_manager.IsConnected)
                    m_manager.Disconnect(false);
                m_manager.Close();
                m_manager = null;
            }
        }
    }
}
