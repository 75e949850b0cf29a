/*
 * Runs either a one-shot database task selected by a command-line flag or, with no such flag, the
 * interactive restore window, and returns an exit code. The flags are tested in a fixed order:
 * install, uninstall, backup, restore. Only the first one present is handled, and its branch
 * returns before the window would start. Install and uninstall show a dialog that is prefilled
 * from the first stored database entry, and they save or delete the database settings depending on
 * how the dialog closes. Backup and restore connect through TzSQLManager and record their progress
 * with timestamps in a shared log file.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using FenvaVik;


namespace DradeRen
{
    public class Program
    {
        /// <summary>
        /// Timestamp prefix for every log line: day, month, four-digit year, then 24-hour time, all
        /// separated as shown.
        /// </summary>
        private const string LogDateFormat = "dd-MM-yyyy HH:mm:ss";

        /// <summary>
        /// Combined once when the class is initialized, which is before Main runs, so the log
        /// directory is read at startup only.
        /// </summary>
        private static string logPath = System.IO.Path.Combine(TzTypesSettings.LogDirectory, "SQLUtility.log");
        /// <summary>
        /// Lock object shared by every log write so that appends from different threads do not
        /// interleave.
        /// </summary>
        private static System.Object syncObj = new System.Object();

        /// <summary>
        /// Adds the platform newline and hands off to LogWrite, so each call produces exactly one
        /// log line.
        /// </summary>
        private static void LogWriteLine(string msg)
        {
            LogWrite(msg + Environment.NewLine);
        }
        private static void LogWrite(string msg)
        {
            // AppendAllText opens, writes and closes the file on each call, creating it if it does
            // not exist; the lock makes each append one unit.
            lock (syncObj)
            {
                System.IO.File.AppendAllText(logPath, msg, Encoding.Default);
            }
        }


        /// <summary>
        /// Windows Forms dialogs and the message loop need a single-threaded apartment on the main
        /// thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Thread.CurrentThread.Name = "Obbenix SQL Restore Application Thread";

            Application.EnableVisualStyles();
            Application.DoEvents();

            Control.CheckForIllegalCrossThreadCalls = false;

            // Localization
            TzLocalization.Load(TzTypesSettings.Language);

            // INSTALL
            if (TzCommandLineManager.IsCommandEnumPresent(TzSQLRestoreCommandArg.install))
            {
                // Declared outside the try so the finally block can dispose the form on every exit
                // path, including the early return of -2.
                TzFormInstallDB frmInstall = null;

                try
                {
                    // When the settings already exist, the database counts as installed and -2 is
                    // returned without showing any dialog.
                    TzDBSettings dbSettings = TzSettings.LoadSettings<TzDBSettings>(false, null, false);
                    if (dbSettings.Exists)
                    {
                        // Already Installed
                        return -2;
                    }

                    // Create Install Form
                    frmInstall = new TzFormInstallDB();
                    // The dialog fields are prefilled from the first stored entry, or from a new
                    // default entry when the list is empty.
                    frmInstall.AppPath = TzTypesSettings.AppPath;

                    // Create Database Info
                    IxtaVik.DradeRen tmpdb = dbSettings.Databases.Count > 0 ? dbSettings.Databases[0] : new IxtaVik.DradeRen();

                    // DB Connection
                    frmInstall.Instance = tmpdb.Instance;
                    frmInstall.DB = tmpdb.Database;
                    frmInstall.SSPI = tmpdb.SSPI;
                    frmInstall.Login = tmpdb.Login;
                    frmInstall.Password = tmpdb.Password;

                    // On OK, a fresh entry is built only from what the user entered in the dialog;
                    // nothing is carried over from the prefilled entry.
                    if (frmInstall.ShowDialog() == DialogResult.OK)
                    {
                        // Save Information
                        tmpdb = new IxtaVik.DradeRen();

                        // DB Connection
                        tmpdb.Instance = frmInstall.Instance;
                        tmpdb.Database = frmInstall.DB;
                        tmpdb.SSPI = frmInstall.SSPI;
                        tmpdb.Login = frmInstall.Login;
                        tmpdb.Password = frmInstall.Password;

                        // Clearing before AddDB leaves the new entry as the only one, so it
                        // becomes Databases[0] for every later command.
                        dbSettings.Clear();
                        dbSettings.AddDB(tmpdb, true);

                        // Save File
                        dbSettings.Save(false, null);

                        return 0;
                    }
                    else
                    {
                        // When the dialog is cancelled, Delete is called on the settings object
                        // and 1 is returned as the cancel code.
                        dbSettings.Delete();
                        return 1;
                    }
                }
                catch (Exception)
                {
                    // Any exception, from loading, the dialog or saving, maps to -1 and is not
                    // written to the log.
                    return -1;
                }
                finally
                {
                    // Runs after the return value has been chosen, so the form is disposed whether
                    // the result is 0, 1, -1 or -2.
                    if (frmInstall != null)
                    {
                        frmInstall.Dispose();
                        frmInstall = null;
                    }
                }
            }
            // UNINSTALL
            else if (TzCommandLineManager.IsCommandEnumPresent(TzSQLRestoreCommandArg.uninstall))
            {
                // Uses the same pattern as install, but the check is reversed: missing settings
                // give -2.
                TzFormUninstallDB frmUninstall = null;

                try
                {
                    TzDBSettings dbSettings = TzSettings.LoadSettings<TzDBSettings>(false, null, false);
                    if (!dbSettings.Exists)
                    {
                        // Application not installed
                        return -2;
                    }

                    frmUninstall = new TzFormUninstallDB();
                    frmUninstall.DBPath = TzTypesSettings.AppPath;

                    // Obbenix Create Database Information
                    IxtaVik.DradeRen tmpdb = dbSettings.Databases.Count > 0 ? dbSettings.Databases[0] : new IxtaVik.DradeRen();

                    // DB Connection
                    frmUninstall.Instance = tmpdb.Instance;
                    frmUninstall.DB = tmpdb.Database;
                    frmUninstall.SSPI = tmpdb.SSPI;
                    frmUninstall.Login = tmpdb.Login;
                    frmUninstall.Password = tmpdb.Password;

                    // OK deletes the settings and returns 0; cancel leaves them untouched and
                    // returns 1.
                    if (frmUninstall.ShowDialog() == DialogResult.OK)
                    {
                        dbSettings.Delete();
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
                catch (Exception)
                {
                    return -1;
                }
                finally
                {
                    if (frmUninstall != null)
                    {
                        frmUninstall.Dispose();
                        frmUninstall = null;
                    }
                }
            }
            // BACKUP
            else if (TzCommandLineManager.IsCommandEnumPresent(TzSQLRestoreCommandArg.backup))
            {
                // Declared outside the try so the finally block can choose between the error
                // message and the success message after any return.
                string err = null;

                try
                {
                    // Load Settings
                    TzDBSettings dbSettings = TzSettings.LoadSettings<TzDBSettings>(false, null, false);

                    // Default backup file, used when the auto flag is set or when no path argument
                    // is given.
                    string path = "C:\\Obbenix.backup";
                    LogWriteLine(TzLocalization.CreateText(264033, "{0} :\tObbenix backup started ...", DateTime.Now.ToString(LogDateFormat)));

                    // Backup information
                    IxtaVik.DradeRen dbObbenix = dbSettings.Databases.Count > 0 ? dbSettings.Databases[0] : new IxtaVik.DradeRen();

                    // The stored values are copied into locals so that command-line arguments can
                    // override them without changing the saved settings.
                    string instance = dbObbenix.Instance;
                    string database = dbObbenix.Database;
                    bool sspi = dbObbenix.SSPI;
                    string login = dbObbenix.Login;
                    string password = dbObbenix.Password;

                    // Use backup path and destination from command line
                    if (!TzCommandLineManager.IsCommandEnumPresent(TzSQLRestoreCommandArg.auto))
                    {
                        // Without the auto flag, each non-empty argument replaces its stored
                        // value, while empty or missing arguments keep the stored one. SSPI is
                        // handled differently: it becomes false whenever the sspi flag is absent,
                        // even if the stored entry had it set to true.
                        string cmdLineValue = TzCommandLineManager.GetArgValue(TzSQLRestoreCommandArg.database);
                        if (!string.IsNullOrEmpty(cmdLineValue))
                        {
                            database = cmdLineValue;
                        }

                        // Path Not Empty Use This
                        cmdLineValue = TzCommandLineManager.GetArgValue(TzSQLRestoreCommandArg.path);
                        if (!string.IsNullOrEmpty(cmdLineValue))
                        {
                            path = cmdLineValue;
                        }

                        cmdLineValue = TzCommandLineManager.GetArgValue(TzSQLRestoreCommandArg.login);
                        if (!string.IsNullOrEmpty(cmdLineValue))
                        {
                            login = cmdLineValue;
                        }

                        cmdLineValue = TzCommandLineManager.GetArgValue(TzSQLRestoreCommandArg.password);
                        if (!string.IsNullOrEmpty(cmdLineValue))
                        {
                            password = cmdLineValue;
                        }

                        // Sspi Use
                        sspi = TzCommandLineManager.IsCommandEnumPresent(TzSQLRestoreCommandArg.sspi);

                        cmdLineValue = TzCommandLineManager.GetArgValue(TzSQLRestoreCommandArg.instance);
                        if (!string.IsNullOrEmpty(cmdLineValue))
                        {
                            instance = cmdLineValue;
                        }
                    }

                    // Logs the connection target that was actually used. The login appears in the
                    // log, but the password is not passed to the message.
                    LogWriteLine(TzLocalization.CreateText(264034, "{0} :\tInstance=\"{1}\" Database=\"{2}\" Path=\"{3}\" Login=\"{4}\" SSPI=\"{5}\"",
                        DateTime.Now.ToString(LogDateFormat), instance, database, path, login, sspi.ToString()));

                    // The using block disposes the manager on the early returns as well;
                    // Disconnect is reached only when both steps succeed.
                    using (TzSQLManager sqlMan = new TzSQLManager())
                    {
                        // A null return means success. Any other value is the error text: it stays
                        // in err for the finally block to log, and the exit code is 2.
                        err = sqlMan.Connect(instance, sspi, login, password, null);
                        if (err != null)
                        {
                            return 2;
                        }

                        // A failed backup leaves its message in err and exits with 3, which
                        // separates it from a connection failure (2).
                        err = sqlMan.BackupDB(database, path, null, true, false);
                        if (err != null)
                        {
                            return 3;
                        }

                        sqlMan.Disconnect();
                    }

                    return 0;
                }
                catch (Exception e)
                {
                    // The exception message is logged here and also copied into err, so the
                    // finally block adds a backup error line as well.
                    LogWriteLine(TzLocalization.CreateText(264035, "{0} :\tEXCEPTION:{x}{1}",
                        DateTime.Now.ToString(LogDateFormat), e.Message));
                    err = e.Message;
                    return -1;
                }
                finally
                {
                    // The outcome line is written after the return value is fixed. For example, a
                    // failed Connect returns 2 and then logs a backup error carrying that message.
                    if (err != null)
                    {
                        LogWriteLine(TzLocalization.CreateText(264036, "{0} :\tBackup error:{x}{1}{x}",
                            DateTime.Now.ToString(LogDateFormat), err));
                    }
                    else
                    {
                        LogWriteLine(TzLocalization.CreateText(264037, "{0} :\tObbenix backup finished successfully{x}",
                            DateTime.Now.ToString(LogDateFormat)));
                    }
                }
            }
            // RESTORE
            else if (TzCommandLineManager.IsCommandEnumPresent(TzSQLRestoreCommandArg.restore))
            {
                // Mirrors the backup branch step for step, with RestoreDB in place of BackupDB and
                // its own set of log texts.
                string err = null;

                try
                {
                    // Load Settings
                    TzDBSettings dbSettings = TzSettings.LoadSettings<TzDBSettings>(false, null, false);

                    string path = "C:\\Obbenix.backup";
                    LogWriteLine(TzLocalization.CreateText(264038, "{0} :\tObbenix restore started ...", DateTime.Now.ToString(LogDateFormat)));

                    // Backup information
                    IxtaVik.DradeRen dbObbenix = dbSettings.Databases.Count > 0 ? dbSettings.Databases[0] : new IxtaVik.DradeRen();

                    string instance = dbObbenix.Instance;
                    string database = dbObbenix.Database;
                    bool sspi = dbObbenix.SSPI;
                    string login = dbObbenix.Login;
                    string password = dbObbenix.Password;

                    // Use backup path and destination from command line
                    if (!TzCommandLineManager.IsCommandEnumPresent(TzSQLRestoreCommandArg.auto))
                    {
                        string cmdLineValue = TzCommandLineManager.GetArgValue(TzSQLRestoreCommandArg.database);
                        if (!string.IsNullOrEmpty(cmdLineValue))
                        {
                            database = cmdLineValue;
                        }

                        // Path Not Empty Use This
                        cmdLineValue = TzCommandLineManager.GetArgValue(TzSQLRestoreCommandArg.path);
                        if (!string.IsNullOrEmpty(cmdLineValue))
                        {
                            path = cmdLineValue;
                        }

                        cmdLineValue = TzCommandLineManager.GetArgValue(TzSQLRestoreCommandArg.login);
                        if (!string.IsNullOrEmpty(cmdLineValue))
                        {
                            login = cmdLineValue;
                        }

                        cmdLineValue = TzCommandLineManager.GetArgValue(TzSQLRestoreCommandArg.password);
                        if (!string.IsNullOrEmpty(cmdLineValue))
                        {
                            password = cmdLineValue;
                        }

                        // Sspi Use
                        sspi = TzCommandLineManager.IsCommandEnumPresent(TzSQLRestoreCommandArg.sspi);

                        cmdLineValue = TzCommandLineManager.GetArgValue(TzSQLRestoreCommandArg.instance);
                        if (!string.IsNullOrEmpty(cmdLineValue))
                        {
                            instance = cmdLineValue;
                        }
                    }

                    LogWriteLine(TzLocalization.CreateText(264039, "{0} :\tInstance=\"{1}\" Database=\"{2}\" Path=\"{3}\" Login=\"{4}\" SSPI=\"{5}\"",
                        DateTime.Now.ToString(LogDateFormat), instance, database, path, login, sspi.ToString()));

                    using (TzSQLManager sqlMan = new TzSQLManager())
                    {
                        err = sqlMan.Connect(instance, sspi, login, password, null);
                        if (err != null)
                        {
                            return 2;
                        }

                        // A failed restore exits with 4, so a caller can tell it apart from a
                        // backup failure (3) and a connection failure (2).
                        err = sqlMan.RestoreDB(database, path);
                        if (err != null)
                        {
                            return 4;
                        }

                        sqlMan.Disconnect();
                    }

                    return 0;
                }
                catch (Exception e)
                {
                    // Uses the same localization id and text as the exception line in the backup
                    // branch.
                    LogWriteLine(TzLocalization.CreateText(264035, "{0} :\tEXCEPTION:{x}{1}",
                        DateTime.Now.ToString(LogDateFormat), e.Message));
                    err = e.Message;
                    return -1;
                }
                finally
                {
                    // Logs a restore error when err is set by a failed step or an exception;
                    // otherwise it logs success.
                    if (err != null)
                    {
                        LogWriteLine(TzLocalization.CreateText(264040, "{0} :\tRestore Error:{x}{1}{x}",
                            DateTime.Now.ToString(LogDateFormat), err));
                    }
                    else
                    {
                        LogWriteLine(TzLocalization.CreateText(264041, "{0} :\tObbenix restore finished successfully{x}",
                            DateTime.Now.ToString(LogDateFormat)));
                    }
                }
            }

            // Normal Run Interface
            Application.Run(new TzFormSQLRestore());

            // Reached only when no command flag was present; once the window closes, the exit code
            // is always 0.
            return 0;

        }
    }
}
