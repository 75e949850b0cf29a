/*
 * Entry point that picks one run mode from the command line: a Windows service, a SQL version
 * check, install, uninstall, a configuration window, or a desktop server with a message loop. Main
 * parses the switches into the static fields, hooks the global exception handlers, and then either
 * hands off to ServiceBase or calls SubMain. SubMain copies those fields into TzTypesSettings and
 * tries each mode in a fixed order, and the first matching switch returns. Only the final server
 * path reaches the mutex check, the optional parent-process watcher and Application.Run. ClearTemp
 * always runs when Main finishes, whatever the result.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Windows.Forms;
using JalraRex.Configurations;
using JalraRex.Utils;
using JalraRex;
using IxtaVik;
using System.Runtime.CompilerServices;
using System.Linq;
using System.IO;
using System.Threading;
using System.Diagnostics;

namespace FenvaVik
{
    public class Program
    {
        #region LogMessage
        public static void LogMessage(string message)
        {
        }

        /// <summary>
        /// Appends the text exactly as given, with no timestamp or line break added, so callers
        /// must add their own separators.
        /// </summary>
        private static void LogMessageCore(string message)
        {
            File.AppendAllText(@"C:\ObbenixLog.txt", message);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Upper-cased instance name taken from -instance= or /instance=; empty means no instance
        /// was named. SubMain copies it into TzTypesSettings.ServerInstance.
        /// </summary>
        static string instance = string.Empty;

        /// <summary>
        /// Set by -nostart and passed to TzServerApp.Start on the desktop server path.
        /// </summary>
        static bool noStart = false;

        static bool debug = false;

        /// <summary>
        /// Id of a process to watch, from -PID= or /PID=; 0 means no watcher is started.
        /// </summary>
        static int PID = 0;
        #endregion

        #region entry point
        
        [STAThread]
        static int Main(string[] args)
        {
            // Any exception escaping a mode is turned into exit code -1 here instead of ending the
            // process with an unhandled error.
            try
            {
                LogMessage("FenvaVik started. CommandLine: " + Environment.CommandLine);
                LogMessage("FenvaVik started. UserInteractive: " + Environment.UserInteractive.ToString());

                #region Add unhandled exception handlers
                // The handlers are hooked before any mode runs. Application.ThreadException covers
                // exceptions on the Windows Forms UI thread, and the AppDomain event covers the
                // rest.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                #endregion

                List<string> listArgs = new List<string>(args);
             
                #region Parse Arguments
                // Switch matching is case-sensitive and unknown arguments are ignored. If a switch
                // repeats, the last one wins for instance and PID.
                foreach (string arg in listArgs)
                {
                    if (arg.StartsWith("-instance=") || arg.StartsWith("/instance="))
                    {
                        // The prefix is 10 characters long, so "-instance=abc" yields "ABC".
                        instance = arg.Substring(10).ToUpper();
                    }
                    else if (arg == "-nostart")
                    {
                        noStart = true;
                    }
                    else if (arg == "-debug" || arg == "-d")
                    {
                        debug = true;
                    }
                    else if (arg.StartsWith("-PID=") || arg.StartsWith("/PID="))
                    {
                        int pid = 0;
                        // The prefix is 5 characters long, so "/PID=1234" gives 1234. A value that
                        // is not a number leaves PID at 0, so no watcher is started.
                        if (int.TryParse(arg.Substring(5).ToUpper(), out pid))
                        {
                            PID = pid;
                        }
                    }
                }
                #endregion

                #region Service Load
                // Service mode is checked outside the loop, and it wins over every mode in
                // SubMain.
                if (listArgs.Contains("-service") || listArgs.Contains("-s"))
                {
                    ServiceLocator.Init(null);
                    // ServiceBase.Run blocks until the service stops, so 1 is returned only after
                    // the service has ended.
                    ServiceBase.Run(new TzServerService());
                    return 1;
                }
                else
                   return SubMain(listArgs);
                #endregion
            }
            catch (Exception e)
            {
                // The timestamp uses year-month-day, 24-hour time and four fractional-second
                // digits.
                LogMessage(string.Format("{0}\tEXCEPTION: {1}{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff"), e.Message, Environment.NewLine));
                // A message box appears only for an interactive session, so a service or
                // unattended run is not left waiting on a dialog.
                if (Environment.UserInteractive)
                {
                    MessageBox.Show(null, e.Message, "FenvaVik Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return -1;
            }
            finally
            {
                // Runs on every path out of Main, including service mode and failures.
                TzUtils.ClearTemp(true);
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)] // the method SubMain must not be inlined, otherwise we get FileNotFoundException while just starting the application!
        static int SubMain(List<string> listArgs)
        {
            #region Init
            // Visual styles must be enabled before any form or control is created, because every
            // mode below may show UI.
            Application.EnableVisualStyles();
            Application.DoEvents();
            // The parsed fields must be copied here, before any TzTypesSettings consumer below
            // reads them.
            TzTypesSettings.ServerInstance = instance;
            TzTypesSettings.isDebugMode = debug;
            TzLocalization.Load(TzTypesSettings.Language);
            #endregion

            #region -checksql
            // Returns a value from Errors instead of 1, so an installer can test the SQL Server
            // version.
            if (listArgs.Contains("-checksql"))
            {
                try
                {
                    ServiceLocator.Init(null);

                    using (TzSQLManager sqlMngr = new TzSQLManager())
                    {
                        // Checks every SQL server of every configured instance. A server whose
                        // Connect returns an error message is skipped, so it can neither fail nor
                        // pass the check.
                        foreach (ObbenixInstance instance in ServiceLocator.SettingsProvider.Settings.Instances)
                        {
                            foreach (ObbenixSQLServer server in instance.DBSettings.Servers)
                            {
                                string errMsg = sqlMngr.Connect(server.Name, server.SSPI, server.Login, server.Password);
                                if (errMsg == null)
                                {
                                    sqlMngr.Disconnect();
                                    // The first reachable server below major version 10 ends the
                                    // check. If none are reachable, the result is NoError.
                                    if (sqlMngr.SqlProductVersion.Major < 10) // < MsSQL2008!
                                    {
                                        return (int)Errors.NotSupportedSQLVer;
                                    }
                                }
                            }
                        }
                    }
                    return (int)Errors.NoError;
                }
                catch (Exception) { return (int)Errors.Exception; }
            }
            #endregion

            #region /install
            // Does real work only when the settings XML is not there yet. Otherwise it returns
            // NoError at once and leaves an existing setup alone.
            if (listArgs.Contains("-install") || listArgs.Contains("-i"))
            {
                try
                {
                    // Cross-thread checks are off only while install runs, and the finally block
                    // turns them back on.
                    Control.CheckForIllegalCrossThreadCalls = false;

                    if (!File.Exists(TzTypesSettings.FenvaVikSettingsXML))
                    {
                        TzServerSettings serverSettings = TzSettings.LoadSettings<TzServerSettings>(false, null, false);

                        // DradeRen holds the default connection values used for automatic setup
                        // and to pre-fill the dialog.
                        DradeRen dradeRen = new DradeRen();

                        try
                        {
                            // Silent setup is tried only with no configured instances. It returns
                            // early only if the default SQL instance is listed, accepts a
                            // connection and reports at least one database.
                            if (serverSettings.Instances.Count == 0)
                            {
                                var createDB = false;
                                using (TzSQLManager sqlMngr = new TzSQLManager())
                                {
                                    if (sqlMngr.FastListAvailableSQLServers().FirstOrDefault(s => s.EqualNoCase(dradeRen.Instance)) != null)
                                    {
                                        if (sqlMngr.Connect(dradeRen.Instance, dradeRen.SSPI, dradeRen.Login, dradeRen.Password) == null)
                                        {
                                            List<string> lstDbs = sqlMngr.ListInstalledDatabases(false);
                                            if ((lstDbs.Count > 0))
                                            {
                                                // Creates the default database if it is missing. If
                                                // it already exists, it is registered as it is.
                                                if ((lstDbs.FirstOrDefault((x) => x.EqualNoCase(dradeRen.Database)) == null))
                                                {
                                                    string err = sqlMngr.CreateDradeRen(dradeRen.Database, true, true, null, null, true, true);
                                                    if (err == null)
                                                    {
                                                        serverSettings.CreateInstance(dradeRen);
                                                        createDB = true;
                                                    }
                                                }
                                                else
                                                {
                                                    serverSettings.CreateInstance(dradeRen);
                                                    createDB = true;
                                                }
                                            }
                                        }

                                        sqlMngr.Disconnect();
                                    }
                                }
                                if (createDB)
                                {
                                    return (int)Errors.NoError;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure in silent setup is only logged, and install goes on to the
                            // interactive dialog.
                            LogMessageCore("Exception: " + e.Message);
                        }

                        using (TzFormInstallDB formInstallDB = new TzFormInstallDB())
                        {
                            formInstallDB.AppPath = TzTypesSettings.AppPath;
                            formInstallDB.Instance = dradeRen.Instance;
                            formInstallDB.DB = dradeRen.Database;
                            formInstallDB.SSPI = dradeRen.SSPI;
                            formInstallDB.Login = dradeRen.Login;
                            formInstallDB.Password = dradeRen.Password;

                            // If the dialog is cancelled, the settings keep whatever silent setup
                            // left in them, and SetSettings below still runs.
                            if (formInstallDB.ShowDialog() == DialogResult.OK)
                            {
                                dradeRen = new DradeRen
                                {
                                    Instance = formInstallDB.Instance,
                                    Database = formInstallDB.DB,
                                    SSPI = formInstallDB.SSPI,
                                    Login = formInstallDB.Login,
                                    Password = formInstallDB.Password
                                };

                                TzTypesSettings.saUser = dradeRen.Login;
                                TzTypesSettings.saPassword = dradeRen.Password;
                                TzTypesSettings.SqlInstance = dradeRen.Instance;
                                TzTypesSettings.DBName = dradeRen.Database;

                                // With no instance yet, a new one is created. Otherwise the chosen
                                // database is added to the first instance.
                                if (serverSettings.Instances.Count == 0)
                                {
                                    serverSettings.CreateInstance(dradeRen);
                                }
                                else
                                {
                                    serverSettings.Instances[0].DBSettings.AddDB(dradeRen, false); // default instance
                                }
                            }
                        }
                        ServiceLocator.Init(null);
                        using (TzServerApp serverApp = new TzServerApp(true))
                        {
                            // The install result is whatever SetSettings returns.
                            return serverApp.SetSettings();
                        }
                    }
                    return (int)Errors.NoError;
                }
                catch (Exception e)
                {
                    // InvisibleForm appears to be used so a message can be shown even when no main
                    // window exists.
                    InvisibleForm.ShowMessage(e.StackTrace, e.Message);
                    return (int)Errors.Exception;
                }
                finally
                {
                    Control.CheckForIllegalCrossThreadCalls = true;
                }
            }
            #endregion

            #region -uninstall

            if (listArgs.Contains("-uninstall") || listArgs.Contains("-u"))
            {
                try
                {
                    TzServerSettings serverSettings = TzSettings.LoadSettings<TzServerSettings>(false, null, false);
                    // Returns 1 instead of an Errors value once the settings are deleted.
                    serverSettings.Delete();
                    return 1;
                }
                catch (Exception e)
                {
                    InvisibleForm.ShowMessage(e.StackTrace, e.Message);
                    return (int)Errors.Exception;
                }
            }
            #endregion

            #region -configure
            if (listArgs.Contains("-configure") || listArgs.Contains("-cfg") || listArgs.Contains("-c"))
            {
                using (TzFormServiceManager frm = new TzFormServiceManager())
                {
                    // Blocks until the service manager window closes.
                    Application.Run(frm);
                }
                return 1;
            }
            #endregion

            #region -server
            // Server mode is chosen by -server or -srv, by a named instance, or by a portable
            // setup. Without it, the launch only starts the installed service.
            if (listArgs.Contains("-server") || listArgs.Contains("-srv") || !string.IsNullOrEmpty(TzTypesSettings.ServerInstance) || TzTypesSettings.IsPortable)
            {
                TzTypesSettings.IsServerMode = true;
            }

            // Client launch: if the service is found, it is started when needed, a status message
            // is shown, and NoError is returned without running a local server.
            if (!TzTypesSettings.IsServerMode)
            {
                string msg = string.Empty;
                ServiceController serviceController = TzServiceManager.FindService("FenvaVik");
                if (serviceController != null)
                {
                    if (serviceController.Status != ServiceControllerStatus.Running)
                    {
                        if (TzServiceManager.StartService(serviceController, ref msg))
                        {
                            if (Environment.UserInteractive)
                            {
                                InvisibleForm.ShowMessage(TzLocalization.CreateText(510003, "Service started successfully"), TzLocalization.CreateText(510002, "Starting FenvaVik"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            if (Environment.UserInteractive)
                            {
                                InvisibleForm.ShowMessage(msg, TzLocalization.CreateText(510002, "Starting FenvaVik"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                    else
                    {
                        if (Environment.UserInteractive)
                        {
                            InvisibleForm.ShowMessage(TzLocalization.CreateText(510004, "Service allready started"), TzLocalization.CreateText(510002, "Starting FenvaVik"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    return (int)Errors.NoError;

                }
                else
                {
                    // If the service is missing, an interactive session falls back to running the
                    // server in-process. A non-interactive session shows nothing and leaves server
                    // mode off, but still goes on to the code below.
                    if (Environment.UserInteractive)
                    {
                        InvisibleForm.ShowMessage(TzLocalization.CreateText(510005, "Service not found. FenvaVik try running without service"),
                            TzLocalization.CreateText(510002, "Starting FenvaVik"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TzTypesSettings.IsServerMode = true;
                    }
                }
            }
            #endregion

            #region Existing Server
            // A named mutex means another server process is running, so this one reports that and
            // exits. This message is shown even when the session is not interactive.
            if (TzUtils.ExistMutex(TzTypesSettings.ServerMutexName))
            {
                InvisibleForm.ShowMessage(TzLocalization.CreateText(510000, "FenvaVik allready started"), TzLocalization.CreateText(510002, "Starting FenvaVik"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return (int)Errors.NoError;
            }
            #endregion

            #region -PID
            // The watcher ties this process's lifetime to the process given by -PID on a
            // thread-pool thread, so the UI loop is not blocked.
            if (PID != 0)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(
                    x =>
                    {
                        Process process = null;
                        try
                        {
                            process = Process.GetProcessById(PID);
                            if (process == null)
                            {
                                return;
                            }
                        }
                        catch (Exception e)
                        {
                            TzServer.LogException(null, e, false);
                            return;
                        }

                        try
                        {
                            // Polls once a second. The finally block runs both when WaitForExit
                            // reports the exit and when HasExited ends the loop.
                            while (!process.HasExited)
                            {
                                if (process.WaitForExit(1000))
                                {
                                    return;
                                }
                            }
                        }
                        finally
                        {
                            // Application.Exit ends the Application.Run below, which leads to the
                            // auto-started instances being stopped.
                            Application.Exit();
                        }
                    }
                ));
            }
            #endregion
            ServiceLocator.Init(null);
            using (TzServerApp serverApp = new TzServerApp(false))
            {
                // The server is started before any instances are auto-started.
                serverApp.Start(noStart);

                string err;
                List<string> lst = new List<string>();
                // Instances are auto-started only when no instance was named on the command line.
                // For a named instance the list stays empty, so nothing is started or stopped
                // here.
                if (TzTypesSettings.ServerInstance == string.Empty)
                {
                    foreach (ObbenixInstance instance in ObbenixInstanceHelper.GetInstances())
                    {
                        // An instance needs IsInstance, AutoStart and a non-empty name to be
                        // started.
                        if (instance.IsInstance && instance.AutoStart && !string.IsNullOrEmpty(instance.Name))
                        {
                            lst.Add(instance.Name);
                        }
                    }
                }

                foreach (string instance in lst)
                {
                    // Start errors come back in err but do not stop the other instances from
                    // starting.
                    ObbenixInstanceHelper.StartInstance(instance, out err);
                }

                try
                {
                    // Blocks on the message loop until the server app closes or the PID watcher
                    // calls Application.Exit.
                    Application.Run(serverApp);
                }
                finally
                {
                    // Stops exactly the instances started above, even when the message loop ends
                    // with an exception.
                    foreach (string instance in lst)
                    {
                        ObbenixInstanceHelper.StopInstance(instance, out err);
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// Handles exceptions on the UI thread: logs them through TzServer and shows a box when
        /// interactive. If reporting fails, the failure goes to the plain text log instead.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                TzServer.LogException("Application_ThreadException", e.Exception, false);
                if (Environment.UserInteractive)
                {
                    MessageBox.Show(null, e.Exception.Message, "FenvaVik Application ThreadException", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                string message = TzLocalization.CreateText(510025, "Message: {0}{2}Stack: {1}", e.Exception.Message, e.Exception.StackTrace, Environment.NewLine);
            }
            catch (Exception ex)
            {
                File.AppendAllText(@"C:\ObbenixLog.txt", string.Format("{0}\tEXCEPTION: {1}{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff"), ex.Message, Environment.NewLine));
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Exception exception = null;
                // A non-Exception object thrown from another language is wrapped in
                // NotSupportedException so its text can still be formatted. That path is neither
                // logged nor shown.
                if (e.ExceptionObject is Exception)
                {
                    exception = (Exception)e.ExceptionObject;
                    TzServer.LogException("CurrentDomain_UnhandledException", exception, false);
                    if (Environment.UserInteractive)
                    {
                        MessageBox.Show(null, exception.Message, "FenvaVik CurrentDomain UnhandledException", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    exception = new NotSupportedException("Unknown Unhandled Exception: " + e.ExceptionObject.ToString());
                }
                string message = TzLocalization.CreateText(510025, "Message: {0}{2}Stack: {1}", exception.Message, exception.StackTrace, Environment.NewLine);

            }
            catch (Exception ex)
            {
                // Uses the same timestamped format as Main's catch block, written straight to the
                // file because TzServer logging may be what failed.
                File.AppendAllText(@"C:\ObbenixLog.txt", string.Format("{0}\tEXCEPTION: {1}{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff"), ex.Message, Environment.NewLine));
            }
        }
    }

}
