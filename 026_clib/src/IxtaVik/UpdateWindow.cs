/*
 * Runs an update dialog that finds a newer setup build on a server, downloads it and launches it
 * after checking its digital signature. The constructors pick file providers: an FtpFileProvider
 * or FenvaVikFileProvider as primary, plus an optional alternative source and an optional copy for
 * the opposite bitness. InitForm wraps each provider in an UpdateManager. When the form is shown,
 * Work walks the UpdateStep states on the UI thread, handing each network call to a thread-pool
 * worker and pumping messages until that worker signals. OnClosing refuses to close until step is
 * completed, and a confirmed cancel signals the managers and cancelSource, which Work checks after
 * each step.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using PelvaTor;
using PelriDor;

namespace IxtaVik
{
    public partial class UpdateWindow : TzForm
    {
        /// <summary>
        /// The stages Work moves through, in declaration order; a step only advances after the
        /// previous one ends without error.
        /// </summary>
        private enum UpdateStep
        {
            checkforupdates,
            downloadSetup,
            runSetup,
            completed
        }

        /// <summary>
        /// Defaults to the bitness of the running process; only the constructor taking isx64Mode
        /// overrides it, so every other constructor fetches builds for the current process.
        /// </summary>
        private bool _isx64Mode = Environment.Is64BitProcess;
        /// <summary>
        /// Parsed from the string TzUtils.GetFileVersion returns; server versions must be strictly
        /// greater than this to count as an update.
        /// </summary>
        private Version _currentVersion = new Version(TzUtils.GetFileVersion());

        /// <summary>
        /// Cancelled from OnClosing when the user confirms; Work polls it after each step to decide
        /// whether to abandon the update.
        /// </summary>
        private CancellationTokenSource cancelSource = new CancellationTokenSource();

        /// <summary>
        /// Checks the setup file at the path for the given bitness in a fixed order, then launches
        /// it. The order is existence, signer certificate, certificate chain (with a user prompt on
        /// failure), WinVerifyTrust result, and subject name. Any failed check throws, so nothing
        /// is started unless all checks pass. Process.Start returns at once, without waiting for
        /// the installer.
        /// </summary>
        public static void StartSetup(bool isx64Mode, bool noArgs = false, bool runClient = false)
        {
            TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "StartSetup " + (isx64Mode ? "x64" : "x86"));

            string setup = TzTypesSettings.GetSetupPath(isx64Mode);
            if (!File.Exists(setup))
            {
                TzTypesSettings.LogMessage("UpdateWindow.StartSetup", $"File '{setup}' not found");
                throw new Exception("File not found");
            }
            // Version resource fields are read only for the log; none of them affects whether the
            // file is accepted.
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(setup);

            TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "File name : " + versionInfo.FileName);
            TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "Original file name : " + versionInfo.OriginalFilename);
            TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "Product name : " + versionInfo.ProductName);
            TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "Product version : " + versionInfo.ProductVersion);
            TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "Company name : " + versionInfo.CompanyName);
            TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "File description : " + versionInfo.FileDescription);
            TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "Legal copyright : " + versionInfo.LegalCopyright);

            X509Certificate2 cert;
            try
            {
                // Throws when the file carries no Authenticode signature; the catch turns that
                // into a descriptive exception with the original as inner exception.
                var cert1 = X509Certificate.CreateFromSignedFile(setup);
                cert = new X509Certificate2(cert1);
            }
            catch (Exception ex)
            {
                string errMsg = "Invalid setup file. Digital signature not found";
                TzTypesSettings.LogMessage("UpdateWindow.StartSetup", errMsg);
                TzTypesSettings.LogException("UpdateWindow.StartSetup", ex);
                throw new Exception(errMsg, ex);
            }
            // Online revocation is checked for every certificate except the root, and waiting for
            // revocation data is capped at one minute; NoFlag means no chain error is ignored.
            var chain = new X509Chain();
            chain.ChainPolicy.RevocationFlag = X509RevocationFlag.ExcludeRoot;
            chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
            chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;

            bool valid = chain.Build(cert);
            if (valid)
            {
                TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "Publisher Information : " + cert.SubjectName.Name);
                TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "Valid From: " + cert.GetEffectiveDateString());
                TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "Valid To: " + cert.GetExpirationDateString());
                TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "Issued By: " + cert.Issuer);
            }
            else
            {
                Console.WriteLine("Chain errors exists");
                string errMsg = "Invalid setup file. Digital signature chain errors";
                TzTypesSettings.LogMessage("UpdateWindow.StartSetup", errMsg);
                foreach (X509ChainStatus chainStatus in chain.ChainStatus)
                {
                    Console.WriteLine(chainStatus.StatusInformation);
                    TzTypesSettings.LogMessage("UpdateWindow.StartSetup", chainStatus.StatusInformation);
                }

                // When the automatic chain check fails, the user gets a chance to accept the
                // certificate in a dialog owned by the currently active form. A false answer
                // aborts the update; an accepted certificate lets execution continue with valid
                // still false.
                using (TzFormCertificateManagement formCert = new TzFormCertificateManagement())
                {
                    formCert.WithGUI = true;
                    if (formCert.ValidateCertificate(Form.ActiveForm, "Obbenix Solutions AG", cert, chain) == false)
                        throw new Exception(errMsg);
                }
            }

            // Rejection depends on both checks. With a valid chain, any nonzero trust result
            // rejects the file. With a user-accepted chain, only the two listed codes reject it.
            // For example, valid = false and trustResult = 0x800B0100 throws, while valid = false
            // with another nonzero code continues.
            int trustResult = VerifyFileTrust(setup);
            if (trustResult != 0 && (valid || trustResult == unchecked((int)0x80096010) || trustResult == unchecked((int)0x800B0100)))
            {
                string errMsg = "Invalid setup file. Invalid digital signature";
                TzTypesSettings.LogMessage("UpdateWindow.StartSetup", errMsg + " (0x" + trustResult.ToString("X8") + ")");
                throw new Exception(errMsg);
            }

            // The DNS-name form of the certificate subject must match the expected publisher
            // string, compared by EqualNoCase; this runs after the chain and trust checks, so it
            // applies to user-accepted certificates as well.
            if (!cert.GetNameInfo(X509NameType.DnsName, false).EqualNoCase("Obbenix Solutions AG"))
            {
                string errMsg = "Invalid setup file. Invalid digital signature";
                TzTypesSettings.LogMessage("UpdateWindow.StartSetup", errMsg);
                throw new Exception(errMsg);
            }

            // noArgs starts the installer with an empty argument string; otherwise the arguments
            // come from SetupFilePathArgs with the runClient flag.
            string startArgs = noArgs ? "" : TzTypesSettings.SetupFilePathArgs(runClient, false, "C:");

            TzTypesSettings.LogMessage("UpdateWindow.StartSetup", "Run: '" + setup + "' " + startArgs);

            Process.Start(setup, startArgs);
        }

        /// <summary>
        /// Marshaled copy of the native file descriptor passed to WinVerifyTrust; Unicode CharSet
        /// makes pcwszFilePath a wide-character string pointer, and field order must match the
        /// native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustFileInfo
        {
            public uint cbStruct;
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// Native trust request; pFile points at unmanaged memory holding a WinTrustFileInfo, and
        /// cbStruct must hold the marshaled size of this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WinTrustData
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
        }

        /// <summary>
        /// The GUID is marshaled as a pointer to the structure, and the int return is the raw
        /// status code, where zero means trusted.
        /// </summary>
        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, ref WinTrustData pWVTData);

        /// <summary>
        /// Copies the file descriptor into unmanaged memory, points a trust request at it and
        /// returns the status from WinVerifyTrust without interpreting it. The nested finally
        /// blocks release the marshaled string inside the block before the block itself is freed,
        /// even if the call throws.
        /// </summary>
        private static int VerifyFileTrust(string path)
        {
            var fileInfo = new WinTrustFileInfo { cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo)), pcwszFilePath = path };
            IntPtr pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            try
            {
                Marshal.StructureToPtr(fileInfo, pFile, false);
                try
                {
                    var data = new WinTrustData { cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData)), dwUIChoice = 2, fdwRevocationChecks = 0, dwUnionChoice = 1, pFile = pFile, dwStateAction = 0 };
                    return WinVerifyTrust(IntPtr.Zero, new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE"), ref data);
                }
                finally
                {
                    Marshal.DestroyStructure(pFile, typeof(WinTrustFileInfo));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(pFile);
            }
        }

        /// <summary>
        /// Joins path segments for FTP use, skipping null or whitespace parts. The first kept
        /// segment starts the result, and each later one is appended with Path.Combine, after which
        /// backslashes are turned into forward slashes. For example, ("Beta", "x64") gives
        /// "Beta/x64", ("", "x64") gives "x64", and all-empty input gives an empty string.
        /// </summary>
        private static string Combine(params string[] paths)
        {
            string result = string.Empty;
            foreach (var path in paths)
                if(!string.IsNullOrWhiteSpace(path))
                {
                    if (string.IsNullOrWhiteSpace(result))
                        result = path;
                    else
                        result = Path.Combine(result, path).Replace("\\", "/");
                }
            return result;
        }
        /// <summary>
        /// Login, password and host used for every FtpFileProvider built from the default settings;
        /// the login and password come from TzTypesSettings.Transform.
        /// </summary>
        private string _user = TzTypesSettings.Transform("<FTP_USER>");
        private string _var = TzTypesSettings.Transform("<FTP_PASSWORD>");
        private string _address = "ftp.updates.example";

        /// <summary>
        /// Remote folder for a build: debug mode prefixes "Beta", and x64 adds "x64", so a release
        /// x86 build resolves to an empty root.
        /// </summary>
        private static string GetRootFolder(bool isx64Mode)
        {
            return Combine(TzTypesSettings.isDebugMode ? "Beta" : string.Empty,
               isx64Mode ? "x64" : string.Empty);
        }
        
        /// <summary>
        /// When false, which is the default, a newer version is downloaded without asking the user.
        /// </summary>
        public bool WithQuestion { get; set; }

        public override bool IsConfigActive
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Passed to StartSetup as runClient when the setup is launched.
        /// </summary>
        public bool RunClient { get; set; } = true;

        /// <summary>
        /// Setting this before the form is shown skips the server query in the check step, though
        /// the result is still compared against the current version.
        /// </summary>
        public Version UpdateVersion { get; set; }

        /// <summary>
        /// Primary source, optional fallback source tried first during download, and source for the
        /// opposite bitness; each non-null one gets a matching UpdateManager in InitForm.
        /// </summary>
        private IFileProvider _fileProvider;
        private IFileProvider _alternativeFileProvider;
        private IFileProvider _fileProviderSecond;

        private UpdateManager _updateManager;
        private UpdateManager _updateManagerSecond;
        private UpdateManager _alternativeUpdateManager;

        public UpdateWindow(bool downloadBothVersion)
            : this(Environment.Is64BitProcess, null, downloadBothVersion)
        {
        }

        public UpdateWindow()
            : this(Environment.Is64BitProcess, null, false)
        {
        }

        private bool _downloadBothVersions = false;
        private Version _preferedVersion;

        /// <summary>
        /// Builds FTP providers for the chosen bitness and, when both versions are requested, a
        /// second one for the other bitness. Providers must be assigned before InitForm, because
        /// InitForm builds the managers from them.
        /// </summary>
        public UpdateWindow(bool isx64Mode, Version preferedVersion, bool downloadBothVersions) : base(false, true)
        {
            _isx64Mode = isx64Mode;
            _preferedVersion = preferedVersion;
            _downloadBothVersions = downloadBothVersions;

            _fileProvider = new FtpFileProvider(_user, _var, _address, GetRootFolder(_isx64Mode));
            if (_downloadBothVersions)
                _fileProviderSecond = new FtpFileProvider(_user, _var, _address, GetRootFolder(!_isx64Mode));

            InitForm();
        }

        /// <summary>
        /// Uses a single FTP provider with explicit credentials and folder; no preferred version,
        /// second bitness or alternative source is set.
        /// </summary>
        public UpdateWindow(string login, string password, string server, string dir) : base(false, true)
        {
            _fileProvider = new FtpFileProvider(login, password, server, dir);
            InitForm();
        }

        /// <summary>
        /// Uses a FenvaVikFileProvider as primary and adds the default FTP location as an
        /// alternative source. During download that alternative is tried first whenever it has the
        /// requested version.
        /// </summary>
        public UpdateWindow(string server, string login, string passKey, string certThumbprint, bool useSSL, 
            Version preferedVersion) : base(false, true)
        {
            _preferedVersion = preferedVersion;
            _fileProvider = new FenvaVikFileProvider(this, server, login, string.Empty, passKey, certThumbprint, useSSL, _isx64Mode);
            _alternativeFileProvider = new FtpFileProvider(_user, _var, _address, 
                GetRootFolder(_isx64Mode));
            InitForm();
        }

        /// <summary>
        /// Update vom Server der Anmeldung: Anmeldung mit dem Passwortschlüssel und dem Benutzer der Einstellungen
        /// </summary>
        public UpdateWindow(string passKey, string server, Version preferedVersion)
            : this(server, PelvaTor.TzClient.ClientSettings.Login, passKey, null, PelvaTor.TzClient.ClientSettings.UseSSL, preferedVersion)
        {
        }

        /// <summary>
        /// Same provider pairing as the server-based constructor, but the primary source is built
        /// from an existing client manager.
        /// </summary>
        public UpdateWindow(TzBaseClientManager manager, Version preferedVersion) : base(false, true)
        {
            _preferedVersion = preferedVersion;
            _fileProvider = new FenvaVikFileProvider(this, manager, _isx64Mode);
            _alternativeFileProvider = new FtpFileProvider(_user, _var, _address,
                GetRootFolder(_isx64Mode));
            InitForm();
        }

        /// <summary>
        /// Uses only a FenvaVikFileProvider with a password, so no fallback source is used during
        /// download.
        /// </summary>
        public UpdateWindow(string server, string login, string password, string passKey, string certThumbprint, bool useSSL) : base(false, true)
        {
            _fileProvider = new FenvaVikFileProvider(this, server, login, password, passKey, certThumbprint, useSSL, _isx64Mode);
            InitForm();
        }

        /// <summary>
        /// Creates the controls, then one UpdateManager per configured provider; the second manager
        /// exists only when both versions are requested.
        /// </summary>
        protected override void InitForm()
        {
            TzTypesSettings.LogMessage("UpdateWindow.Init", "");
            base.InitForm();
            InitializeComponent();
            _updateManager = new UpdateManager(_fileProvider);
            if (_downloadBothVersions)
                _updateManagerSecond = new UpdateManager(_fileProviderSecond);
            if (_alternativeFileProvider != null)
                _alternativeUpdateManager = new UpdateManager(_alternativeFileProvider);
        }

        /// <summary>
        /// Work runs synchronously here on the UI thread, so the dialog only stays responsive
        /// through the DoEvents loops inside it.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.Text = TzLocalization.CreateText(275900, "Check for updates");
            pb_Progress.Style = ProgressBarStyle.Marquee;
            Activate();
            Work();
        }

        /// <summary>
        /// Any close attempt before step reaches completed is cancelled. If the user confirms, the
        /// managers and cancelSource are signalled, and Work then closes the form itself after
        /// setting step to completed, so that second close passes straight through.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            TzTypesSettings.LogMessage("UpdateWindow.OnClosing", step.ToString());
            if (step != UpdateStep.completed)
            {
                e.Cancel = true;
                if (MessageBox.Show(this, TzLocalization.CreateToolTipText(275907, "Do you want cancel update?"), 
                    TzLocalization.CreateText(275907, "Cancel Update"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {

                    lbl_Text.Text = TzLocalization.CreateText(275908, "Canceling...");

                    if (_updateManager != null)
                        _updateManager.Cancel();
                    if (_alternativeUpdateManager != null)
                        _alternativeUpdateManager.Cancel();
                    cancelSource.Cancel();
                }
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Returns the latest server version only if it is newer than the current one, setting msg
        /// to empty. Otherwise it returns null with a user message, including when the query
        /// throws.
        /// </summary>
        public Version CheckUpdates(out string msg)
        {
            TzTypesSettings.LogMessage("UpdateWindow.CheckUpdates", "");
            try
            {
                Version currVersion = _updateManager.GetLastVersion();
                
                if ((currVersion == null) || (currVersion <= _currentVersion))
                {
                    TzTypesSettings.LogMessage("UpdateWindow.CheckUpdates", "You have latest version of Obbenix");
                    msg = TzLocalization.CreateText(275903, "You have latest version of Obbenix");
                    return null;
                }
                else
                {
                    TzTypesSettings.LogMessage("UpdateWindow.CheckUpdates", currVersion.ToString());
                    msg = string.Empty;
                    return currVersion;
                }
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogMessage("UpdateWindow.CheckUpdates", "Exception: " + ex.Message);
                msg = TzLocalization.CreateText(275906, "Exception: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Progress callback handed to SaveVersion. A positive percent shows the file name and
        /// switches to a filled bar, and zero or less switches back to marquee. The value must stay
        /// within the bar's range, 0 to 100 by default.
        /// </summary>
        private void Handler(string fileName, int copyPercent)
        {
            if (copyPercent > 0)
            {
                lbl_Text.Text = string.Format("{0} - {1}%", fileName, copyPercent);
                pb_Progress.Value = copyPercent;
                pb_Progress.Style = ProgressBarStyle.Blocks;
            }
            else
            {
                pb_Progress.Style = ProgressBarStyle.Marquee;
            }
        }

        /// <summary>
        /// Starts at checkforupdates, the enum default, and is set to completed just before every
        /// Close that Work issues.
        /// </summary>
        private UpdateStep step;

        /// <summary>
        /// State machine over step. Each pass runs the current step, then either advances and
        /// continues, or shows the result and closes. In a do-while, continue jumps to the
        /// condition, so setting breakLoop to false before continue is what makes the loop repeat;
        /// every other path returns.
        /// </summary>
        private void Work()
        {
            bool breakLoop = true;
            string err = null;


            do
            {
                TzTypesSettings.LogMessage("UpdateWindow.Work", $"Run: {step}");
                breakLoop = true;
                try
                {
                    switch (step)
                    {
                        case UpdateStep.checkforupdates:

                            if (UpdateVersion == null)
                            {
                                // The version query runs on a pool thread while this thread polls
                                // every 100 ms and pumps messages, which keeps the window painting
                                // and lets OnClosing run during the wait.
                                ManualResetEvent cancelDownload = new ManualResetEvent(false);
                                ThreadPool.QueueUserWorkItem(new WaitCallback((x) =>
                                {
                                    try
                                    {
                                        // The preferred version is fetched only when a foreign
                                        // bitness is requested; for the process's own bitness the
                                        // latest version is asked for even if a preferred one was
                                        // given.
                                        if (_preferedVersion == null || _isx64Mode == Environment.Is64BitProcess)
                                            UpdateVersion = _updateManager.GetLastVersion();
                                        else
                                            UpdateVersion = _updateManager.GetSpecificVersion(_preferedVersion);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Errors are only logged, leaving UpdateVersion null,
                                        // which the code after the wait treats as no update.
                                        TzTypesSettings.LogException("UpdateWindow.Work.ThreadPool.checkforupdates", ex);
                                    }
                                    finally
                                    {
                                        (x as ManualResetEvent).Set();
                                    }
                                }), cancelDownload);
                                while (!cancelDownload.WaitOne(100, false))
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                }
                            }

                            if (UpdateVersion == null)
                            {
                                // Fallback when the query found nothing: a preferred version for
                                // the process's own bitness is used as the target.
                                if (_preferedVersion != null && _isx64Mode == Environment.Is64BitProcess)
                                {
                                    UpdateVersion = _preferedVersion;
                                }
                            }
                            break;
                        case UpdateStep.downloadSetup:
                            pb_Progress.Style = ProgressBarStyle.Blocks;
                            pb_Progress.Value = 0;
                            ManualResetEvent cancelDownload2 = new ManualResetEvent(false);
                            Exception downloadError = null;
                            // Download runs on a pool thread. The alternative source is used if it
                            // reports the version; otherwise, or if it throws, the primary manager
                            // downloads, followed by the opposite-bitness copy when both versions
                            // are requested.
                            ThreadPool.QueueUserWorkItem(new WaitCallback((x) =>
                            {
                                try
                                {
                                    bool copy = true;
                                    if (_alternativeUpdateManager != null)
                                    {
                                        try
                                        {
                                            if (_alternativeUpdateManager.GetSpecificVersion(UpdateVersion) != null)
                                            {
                                                copy = false;
                                                _alternativeUpdateManager.SaveVersion(UpdateVersion, TzTypesSettings.GetSetupPath(_isx64Mode), 
                                                    this, new Action<string, int>(Handler));
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            TzTypesSettings.LogException("UpdateWindow.Work.ThreadPool.downloadSetup.A", ex2);
                                        }
                                    }
                                    if (copy)
                                    {
                                        _updateManager.SaveVersion(UpdateVersion, TzTypesSettings.GetSetupPath(_isx64Mode), this, new Action<string, int>(Handler));
                                        if (_downloadBothVersions)
                                            _updateManagerSecond.SaveVersion(UpdateVersion, TzTypesSettings.GetSetupPath(!_isx64Mode), this, new Action<string, int>(Handler));
                                    }


                                }
                                catch (Exception ex)
                                {
                                    downloadError = ex;
                                    TzTypesSettings.LogException("UpdateWindow.Work.ThreadPool.downloadSetup", ex);
                                }
                                finally
                                {
                                    (x as ManualResetEvent).Set();
                                }
                            }), cancelDownload2);
                            while (!cancelDownload2.WaitOne(100, false))
                            {
                                System.Windows.Forms.Application.DoEvents();
                            }
                            pb_Progress.Style = ProgressBarStyle.Marquee;
                            // The worker's exception is captured and rethrown here on the UI
                            // thread, so the common catch turns it into the error message shown to
                            // the user.
                            if (downloadError != null)
                                throw new Exception(downloadError.Message, downloadError);
                            break;
                        case UpdateStep.runSetup:
                            StartSetup(_isx64Mode, false, RunClient);
                            break;
                    }

                    err = null;
                }
                catch (Exception ex)
                {
                    err = ex.Message;
                }


                // Checked after every step, so a cancel requested during a long download takes
                // effect once that step returns, even if it succeeded.
                if (cancelSource.IsCancellationRequested)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.step = UpdateStep.completed;
                    Close();
                    return;
                }

                if (String.IsNullOrEmpty(err))
                {
                    switch (step)
                    {
                        case UpdateStep.checkforupdates:
                            // A preferred version fetched for the other bitness skips the
                            // comparison with the current version and the question. For example, a
                            // 64-bit process asked for the x86 build of its preferred version goes
                            // straight to download.
                            if (UpdateVersion != null && UpdateVersion == _preferedVersion && _isx64Mode != Environment.Is64BitProcess)
                            {
                                TzTypesSettings.LogMessage("UpdateWindow.Work", "Update is downloading...");
                                lbl_Text.Text = TzLocalization.CreateText(275901, "Update is downloading...");
                                step = UpdateStep.downloadSetup;
                                breakLoop = false;
                                continue;
                            }
                            else
                            if (UpdateVersion == null)
                            {
                                TzTypesSettings.LogMessage("UpdateWindow.Work", "There is no update on the server");
                                err = TzLocalization.CreateText(501595, "There is no update on the server");
                            }
                            else if (UpdateVersion <= _currentVersion)
                            {
                                TzTypesSettings.LogMessage("UpdateWindow.Work", "You have latest version of Obbenix");
                                err = TzLocalization.CreateText(275903, "You have latest version of Obbenix");
                            }
                            else
                            {
                                string msg = string.Format(TzLocalization.CreateText(275902, "There is a new version avaliable on the server: {0}{x} Do you want to download it?"), UpdateVersion.ToString());
                                TzTypesSettings.LogMessage("UpdateWindow.Work", string.Format("There is a new version avaliable on the server: {0}. Do you want to download it?", UpdateVersion));
                                // The question is only shown when WithQuestion is set; Cancel
                                // closes with DialogResult.Cancel, and step is set to completed so
                                // OnClosing does not ask again.
                                if (WithQuestion && (MessageBox.Show(this, msg, TzLocalization.CreateText(252011, "Obbenix Update"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel))
                                {
                                    TzTypesSettings.LogMessage("UpdateWindow.Work", "Cancel");
                                    this.DialogResult = DialogResult.Cancel;
                                    this.step = UpdateStep.completed;
                                    Close();
                                    return;
                                }

                                TzTypesSettings.LogMessage("UpdateWindow.Work", "Update is downloading...");
                                lbl_Text.Text = TzLocalization.CreateText(275901, "Update is downloading...");
                                step = UpdateStep.downloadSetup;
                                breakLoop = false;
                                continue;
                            }
                            break;
                        case UpdateStep.downloadSetup:
                            TzTypesSettings.LogMessage("UpdateWindow.Work", "Update is starting...");
                            lbl_Text.Text = TzLocalization.CreateText(275909, "Update is starting...");
                            step = UpdateStep.runSetup;
                            breakLoop = false;
                            continue;
                        case UpdateStep.runSetup:
                            break;
                    }
                }

                // Success is only reached after runSetup, because the earlier steps either
                // continue or produce a message in err.
                if (String.IsNullOrEmpty(err))
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    TzTypesSettings.LogMessage("UpdateWindow.Work", err);
                    this.DialogResult = DialogResult.Cancel;
                    pb_Progress.Style = ProgressBarStyle.Blocks;
                    pb_Progress.Value = pb_Progress.Maximum;
                    InvisibleForm.ShowMessage(this, err, TzLocalization.CreateText(252011, "Obbenix Update"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }

                // Marking completed before Close lets OnClosing allow the close without a prompt.
                step = UpdateStep.completed;
                Close();
                return;
            } while (!breakLoop);
        }

        #region "Visual controls"

        private ProgressBar pb_Progress;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lbl_Text;

        /// <summary>
        /// Fixed-size tool window with a progress bar docked at the top and a status label that
        /// Work and Handler update.
        /// </summary>
        private void InitializeComponent()
        {
            this.pb_Progress = new ProgressBar();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lbl_Text = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pb_Progress
            // 
            this.pb_Progress.Dock = DockStyle.Top;
            this.pb_Progress.Location = new Point(4, 4);
            this.pb_Progress.Name = "pb_Progress";
            this.pb_Progress.Size = new Size(456, 23);
            this.pb_Progress.TabIndex = 1;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.lbl_Text});
            this.statusStrip1.Location = new Point(4, 31);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(456, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lbl_Text
            // 
            this.lbl_Text.BackColor = Color.Transparent;
            this.lbl_Text.Name = "lbl_Text";
            this.lbl_Text.Size = new Size(0, 17);
            // 
            // UpdateWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(464, 57);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.pb_Progress);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new Size(480, 96);
            this.MinimumSize = new Size(480, 96);
            this.Name = "UpdateWindow";
            this.Padding = new Padding(4);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Update Obbenix";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
