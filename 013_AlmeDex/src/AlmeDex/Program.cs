/*
 * Starts the agent as a single Windows Forms process per instance name and sends library logging
 * and errors to two named loggers. Main installs the exception and session-end handlers, points
 * the TzTypesSettings log callbacks at OnLogMessage and OnLogException, and reads the command
 * line. It then uses a named mutex, suffixed with the instance name, to detect a running agent.
 * Only a newly created mutex lets it run TzServerAgent, with the XML config loaded before the
 * message loop and saved after it. The handlers at the end show exception dialogs and call
 * Application.Exit when the process cannot continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IxtaVik;
using TelbeNix;

namespace AlmeDex
{
    internal static class Program
    {
        /// <summary>
        /// Base name of the cross-process mutex; Main appends the instance name to it, so agents
        /// for different instances do not block each other.
        /// </summary>
        private static string mutexName = "AlmeDex Mutex";

        /// <summary>
        /// Informational lines go to the "ServerAgent" logger, while exceptions go to the separate
        /// "ServerAgentError" logger below.
        /// </summary>
        private static NLogger logger = new NLogger("ServerAgent");
        private static NLogger loggerError = new NLogger("ServerAgentError");

        /// <summary>
        /// Writes the given message to the trace log.
        /// </summary>
        /// <param name="source">The source of the message, e.g. a function name.</param>
        /// <param name="message">The message to write to the Trace log. Must not be NULL.</param>
        public static void OnLogMessage(string source, string message, int skipFrames = 1)
        {
            // Produces one line per message, with the source and the message separated by a tab.
            logger.LogInfo("{0}\t{1}", source, message);
        }

        /// <summary>
        /// Writes the given exception message to the error log.
        /// </summary>
        /// <param name="source">The source of the message, e.g. a function name.</param>
        /// <param name="ex">The exception object to write to the error log.</param>
        public static void OnLogException(string source, Exception ex, bool isAssert = true)
        {
            StringBuilder sb = new StringBuilder();

            string message = ex.Message;
            // Every line break is followed by a tab, so a multi-line message stays indented under
            // its source line in the error log.
            sb.Append(message.Replace(Environment.NewLine, Environment.NewLine + "\t"));

            if (!string.IsNullOrEmpty(ex.StackTrace))
            {
                sb.Append(Environment.NewLine
                    + "\tSTACKTRACE:" + Environment.NewLine
                    + "\t" + ex.StackTrace.Replace(Environment.NewLine, Environment.NewLine + "\t"));
            }
            // FusionLog holds assembly-binding details on these two exception types and may be
            // null; when present, it is appended, indented the same way.
            if (ex is System.IO.FileNotFoundException)
            {
                System.IO.FileNotFoundException FileNotFoundException = ex as System.IO.FileNotFoundException;
                if (FileNotFoundException.FusionLog != null)
                {
                    sb.Append(Environment.NewLine
                    + "\tFusionLog:" + Environment.NewLine + "\t"
                    + FileNotFoundException.FusionLog.Replace(Environment.NewLine, Environment.NewLine + "\t"));
                }
            }
            else if (ex is System.IO.FileLoadException)
            {
                System.IO.FileLoadException FileLoadException = ex as System.IO.FileLoadException;
                if (FileLoadException.FusionLog != null)
                {
                    sb.Append(Environment.NewLine
                    + "\tFusionLog:" + Environment.NewLine + "\t"
                    + FileLoadException.FusionLog.Replace(Environment.NewLine, Environment.NewLine + "\t"));
                }
            }

            // Argument {0} is the newline, so the entry reads: source, newline, tab, "EXCEPTION:",
            // the built text, newline.
            loggerError.LogError("{1}{0}\tEXCEPTION:{2}{0}", Environment.NewLine, source, sb.ToString());
        } // OnLogException


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                // ThreadException catches exceptions from the Windows Forms message loop, and
                // UnhandledException catches those from other threads. Both are registered before
                // any form exists.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // Ending the session calls Application.Exit, so Application.Run returns and the
                // config is still saved.
                Microsoft.Win32.SystemEvents.SessionEnding += new Microsoft.Win32.SessionEndingEventHandler(SystemEvents_SessionEnding);

                // inits static instance variables
                TzTypesSettings.OnLogMessage = OnLogMessage;
                // These callbacks are set before the later Tz calls, so any logging done by those
                // calls goes through the two methods above.
                TzTypesSettings.OnLogException = OnLogException;

                // Both calls must come before the first window is created;
                // SetCompatibleTextRenderingDefault throws if a window already exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                TzLocalization.Load(TzTypesSettings.Language);
                TzTypesSettings.HelpTopic = TzHelpTopic.ServerAgent;

                List<string> argsList = new List<string>(args);
                bool autoStart = false;
                String serverIp = null;

                // Arguments are read in order, so anything after an "-install" that returns is
                // never looked at.
                foreach (string arg in argsList)
                {
                    if (arg == "-install")
                    {
                        autoStart = true;
                        // Saves freshly loaded settings. If the server feature is missing, the
                        // process ends here without starting the agent, though the outer finally
                        // still clears temp files.
                        TzServerAgentSettings.LoadSettings<TzServerAgentSettings>(true).Save();
                        if (TzTypesSettings.IsServerFeatureInstalled)
                        {
                            continue;
                        }
                        return;
                    }
                    else if (arg == "-auto")
                    {
                        autoStart = true;
                    }
                    else if (arg.StartsWith("-ip=") || arg.StartsWith("/ip="))
                    {
                        // "-ip=" and "/ip=" are both 4 characters long, so "-ip=host" yields
                        // "host".
                        serverIp = arg.Substring(4);
                    }
                    else if (arg.StartsWith("-instance=") || arg.StartsWith("/instance="))
                    {
                        // The prefix is 10 characters long, so "/instance=B" yields "B" and the
                        // mutex name becomes "AlmeDex Mutex B". An empty value leaves the name
                        // unchanged.
                        TzTypesSettings.ServerInstance = arg.Substring(10);
                        if (!string.IsNullOrEmpty(TzTypesSettings.ServerInstance))
                        {
                            mutexName += " " + TzTypesSettings.ServerInstance;
                        }
                    }
                }

                Mutex mutexAgent = null;
                bool mutexNotExists = false;
                bool mutexAccess = false;
                bool createdNew = false;
                // This probe sorts the mutex into three cases: opened (another agent holds it),
                // missing, or present but with access denied for this user.
                try
                {
                    mutexAgent = Mutex.OpenExisting(mutexName);
                }
                catch (System.Threading.WaitHandleCannotBeOpenedException)
                {
                    mutexNotExists = true;
                }
                catch (UnauthorizedAccessException)
                {
                    mutexAccess = true; //The named mutex exists, but the user does not have the security access required to use it (only happening if an other user may use the software (e.g. when last execution ended by the server not logged on user))
                }

                if (mutexNotExists)
                {
                    string user = Environment.UserDomainName + "\\" + Environment.UserName;
                    MutexSecurity security = new MutexSecurity();
                    try
                    {
                        // On the new mutex, the current user is denied Modify and Synchronize but
                        // allowed ReadPermissions and ChangePermissions. A later process of that
                        // user lands in the access-denied branch below.
                        MutexAccessRule rule = new MutexAccessRule(user, MutexRights.Modify | MutexRights.Synchronize, System.Security.AccessControl.AccessControlType.Deny);
                        security.AddAccessRule(rule);
                        rule = new MutexAccessRule(user, MutexRights.ReadPermissions | MutexRights.ChangePermissions, System.Security.AccessControl.AccessControlType.Allow);
                        security.AddAccessRule(rule);
                    }
                    catch (System.Security.Principal.IdentityNotMappedException)
                    {
                        // Mono kennt keine Windows-Konten: einfacher benannter Mutex ohne Zugriffsregeln
                        security = null;
                    }
                    // The mutex is requested with initial ownership. createdNew is false if
                    // another process created the name between the probe and this call.
                    mutexAgent = security == null ? new Mutex(true, mutexName, out createdNew) : new Mutex(true, mutexName, out createdNew, security);

                    if (!createdNew)
                    {
                        MessageBox.Show("Unable to create the agent mutex.");
                        return;
                    }
                }
                else if (mutexAccess)
                {
                    try
                    {
                        // Opening with only the permission rights allowed above, this code swaps
                        // the user's deny rule for an allow rule and reopens with full rights.
                        // createdNew stays false on this path, so the check at 192 still shows the
                        // already-started message.
                        mutexAgent = Mutex.OpenExisting(mutexName, MutexRights.ReadPermissions | MutexRights.ChangePermissions);
                        MutexSecurity ms = mutexAgent.GetAccessControl();
                        string user = Environment.UserDomainName + "\\" + Environment.UserName;
                        MutexAccessRule rule = new MutexAccessRule(user, MutexRights.Modify | MutexRights.Synchronize, System.Security.AccessControl.AccessControlType.Deny);
                        ms.RemoveAccessRule(rule);
                        rule = new MutexAccessRule(user, MutexRights.Modify | MutexRights.Synchronize, System.Security.AccessControl.AccessControlType.Allow);
                        ms.AddAccessRule(rule);
                        mutexAgent.SetAccessControl(ms);
                        mutexAgent = Mutex.OpenExisting(mutexName);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        MessageBox.Show(TzFormat.CreateText("Unable to change agent mutex permissions: {0}", ex.Message));
                        return;
                    }
                }

                if (!createdNew)
                {
                    MessageBox.Show(TzLocalization.CreateToolTipText(284182, "Agent allready started")
                        , TzLocalization.CreateText(284182, "AlmeDex")
                        , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                try
                {
                    using (TzServerAgent Agent = new TzServerAgent())
                    {
                        // The config is loaded before Start and saved only when Application.Run
                        // returns normally. An exception skips the save but still disposes the
                        // agent and releases the mutex.
                        TzConfigManager.Instance.LoadXmlFile(TzTypesSettings.AgentConfigPath);

                        Agent.Start(autoStart, serverIp);
                        Application.Run(Agent);

                        TzConfigManager.Instance.SaveXmlFile(TzTypesSettings.AgentConfigPath);
                    }
                }
                finally
                {
                    // The mutex is released on the same thread that acquired it at creation.
                    mutexAgent.ReleaseMutex();
                }
            }
            finally
            {
                // This outer finally clears temp files on every exit from Main, including the
                // early returns.
                TzUtils.ClearTemp(true);
            }
        } // Main


        public static void ShowException(Exception ex)
        {
            // Uses the localized "Exception" caption as the dialog title.
            ShowException(TzLocalization.CreateText(4, "Exception"), ex);
        }

        public static void ShowException(string text, Exception ex)
        {
            // The dialog is modal, and the using block disposes the form once the dialog is
            // closed.
            using (TzFormException Form = new TzFormException())
            {
                Form.Text = text;
                Form.Exception = ex;
                Form.ShowDialog();
            }
        } // ShowException


        // Handle the thread exception.
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // If the exception dialog itself fails, the code falls back to a plain MessageBox and
            // then exits the application. The original exception is then not shown.
            try
            {
                ShowException(e.Exception);
            }
            catch (Exception exc)
            {
                try
                {
                    // Only debug mode shows the secondary exception's message; otherwise a fixed
                    // text is shown.
                    if (TzTypesSettings.isDebugMode)
                    {
                        MessageBox.Show(exc.Message, "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else
                    {
                        MessageBox.Show("Application Thread Exception", "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                finally
                {
                    Application.Exit();
                }
            }
        } // Application_ThreadException

        // Handle unhandled exceptions by showing a dialog box.
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject can be any object or null, so its text falls back to "UNKNOWN".
            try
            {
                string prefix = "Obbenix Unhandled Exception";
                string message =
                    prefix + Environment.NewLine +
                    ((e.ExceptionObject != null)
                    ? e.ExceptionObject.ToString()
                    : "UNKNOWN");

                // When the runtime is terminating, a plain MessageBox is shown. Otherwise the
                // localized exception form is used, with the exception type as detail.
                if (e.IsTerminating)
                {
                    MessageBox.Show(message, prefix, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    TzFormException.ShowMessage(
                        TzLocalization.CreateText(520052, "Obbenix Unhandled Exception")
                        , message
                        , (e.ExceptionObject == null) ? "" : TzLocalization.CreateText(520053, "Exception Type: '{0}'", e.ExceptionObject.GetType()));
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                // Runs whether or not showing the message failed, so a terminating exception
                // always leads to Application.Exit.
                if (e.IsTerminating)
                {
                    Application.Exit();
                }
            }
        } // CurrentDomain_UnhandledException

        static void SystemEvents_SessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
        {
            Application.Exit();
        } // SystemEvents_SessionEnding
    }
}
